using UnityEngine;

/**
 * Clase que hereda de ScriptEnemic
 * Es un enemigo que al sale el primero en el spawn y acerca su posición vertical a la del jugador
 * para así conseguir colocarse constantemente a su altura y poder dispararle
**/

public class ScriptEnemicSniper : ScriptEnemic {

    /*
    * Sobrescribimos la función de ScriptEnemic
    * para hacer que esta nave se acerque a la posición
    * vertical del jugador en todo momento, permitiendo 
    * al jugador poder dispararle
    */
    public override void UpdateIfAlive()
    {
        GameObject player = GameObject.Find("spaceship");
        if (player == null)
        {
            return;
        }
        Rigidbody2D enemyRigidbody = GetComponent<Rigidbody2D>();
        // Vertical speed is the height gap itself, so the ship eases toward the player's height.
        float dist = player.transform.position.y - transform.position.y;
        enemyRigidbody.velocity = new Vector2(enemyRigidbody.velocity.x, dist);
        // Left of x = 6 horizontal motion stops, holding the sniper at the right side of the
        // screen.
        if(transform.position.x < 6)
        {
            enemyRigidbody.velocity = new Vector2(0, enemyRigidbody.velocity.y);
        }
        else if (enemyRigidbody.velocity.x < -0.8f)
        {
            // Eases the horizontal speed a little each frame; the vertical speed stays the gap.
            enemyRigidbody.velocity += new Vector2(0.002f, 0);
        }

    }
}
