/*
 * Fires a ring of eight bullets from the enemy's position while it is alive, then schedules the
 * next ring after a random delay. DisparoPeriodic clones the bullet prefab eight times, turns each
 * clone in 45-degree steps and gives each one a fixed Rigidbody2D velocity.
 */
using UnityEngine;

/**
 * Classe que hereda de ScriptEnemic
 * Este enemigo dispara 8 balas alrededor de su entorno
**/

public class ScriptEnemic8Disparos : ScriptEnemic {
    
    /* 
        Método que instancia 8 balas para disparar alrededor del enemigo.
        A cada bala le asigna una velocidad determinada para que tenga dirección

    */

    public override void DisparoPeriodic()
    {
        // Once isDead is set, the method neither fires nor calls itself again, and that ends the
        // firing loop.
        if (!isDead)
        {
            GameObject instance = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance2 = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance3 = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance4 = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance5 = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance6 = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance7 = Instantiate(bullet, transform.position, transform.rotation);
            GameObject instance8 = Instantiate(bullet, transform.position, transform.rotation);

            instance.transform.Rotate(0, 0, 0);
            instance2.transform.Rotate(0, 0, 45);
            instance3.transform.Rotate(0, 0, 90);
            instance4.transform.Rotate(0, 0, 135);
            instance5.transform.Rotate(0, 0, 180);
            instance6.transform.Rotate(0, 0, 225);
            instance7.transform.Rotate(0, 0, 270);
            instance8.transform.Rotate(0, 0, 315);

            // Shots along an axis move at 6 units per second. The diagonal shots add two axis
            // vectors, so they move at about 8.49, which is 6 times the square root of 2.
            instance.GetComponent<Rigidbody2D>().velocity = Vector2.left * 6;
            instance2.GetComponent<Rigidbody2D>().velocity = Vector2.left * 6 + Vector2.down * 6;
            instance3.GetComponent<Rigidbody2D>().velocity = Vector2.down * 6;
            instance4.GetComponent<Rigidbody2D>().velocity = Vector2.down * 6 + Vector2.right * 6;
            instance5.GetComponent<Rigidbody2D>().velocity = Vector2.right * 6;
            instance6.GetComponent<Rigidbody2D>().velocity = Vector2.right * 6 + Vector2.up * 6;
            instance7.GetComponent<Rigidbody2D>().velocity = Vector2.up * 6;
            instance8.GetComponent<Rigidbody2D>().velocity = Vector2.up * 6 + Vector2.left * 6;

            
            // Schedules the next ring by method name, with a delay drawn from minFireTime to
            // maxFireTime each time.
            Invoke("DisparoPeriodic", Random.Range(minFireTime, maxFireTime));
        }
    }

    /// <summary>
    /// Replaces the inherited per-frame step with nothing.
    /// </summary>
    public override void UpdateIfAlive()
    {
        return;
    }
}
