using UnityEngine;

/**
 * Clase que hereda de ScriptEnemic
 * Se mueve hacia la nave y dispara
**/
public class ScriptEnemicMovil : ScriptEnemic
{

    /*
     * Sobrescribimos la función de movimiento de la clase ScriptEnemic
     * Este enemigo se moverá hacia la nave del jugador independientemente
     * de donde este se encuentre.
    */
    public override void UpdateIfAlive()
    {
        base.UpdateIfAlive();
        // The player is looked up by the name spaceship each frame; if it is missing the enemy
        // keeps its velocity.
        GameObject player = GameObject.Find("spaceship");
        if (player == null)
        {
            return;
        }
        Rigidbody2D enemyRigidbody = GetComponent<Rigidbody2D>();
        // Velocity equals the raw offset to the player, so the enemy slows as it closes in and
        // speeds up when far away.
        Vector3 direction = player.transform.position - transform.position;
        enemyRigidbody.velocity = direction;
    }
}
