/*
 * On pickup, raises attack through the ship's own override, then self-destroys.
 */
using UnityEngine;

public class ScriptPowerUpAtac : ScriptPowerUpBase
{
    public override void addToShip(ScriptNauBasic nauScript)
    {

        nauScript.AddAtackPowerUp();
        Destroy(gameObject);

    }
}
