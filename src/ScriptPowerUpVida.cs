/*
 * On pickup, adds one health, or points at full health, then self-destroys.
 */
using UnityEngine;

public class ScriptPowerUpVida : ScriptPowerUpBase
{
   
    public override void addToShip(ScriptNauBasic nauScript)
    {
        nauScript.AddEnergy();
        Destroy(gameObject);
    }
}
