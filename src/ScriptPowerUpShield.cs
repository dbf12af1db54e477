/*
 * On pickup, gives the ship a shield, or points if already shielded, then self-destroys.
 */
using UnityEngine;

public class ScriptPowerUpShield : ScriptPowerUpBase {
    public override void addToShip(ScriptNauBasic nauScript)
    {
        nauScript.AddShield();
        Destroy(gameObject);
    }
}
