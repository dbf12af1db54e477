/*
 * An enemy that fires four bullets at once along the four axes instead of one aimed shot, and
 * never turns toward the ship.
 */
using UnityEngine;

public class ScriptEnemic4Disparos : ScriptEnemic
{

    public override void DisparoPeriodic()
    {

        if (!this.isDead)
        {
            var shot = Instantiate(this.bullet, this.transform.position, this.transform.rotation);
            var shot2 = Instantiate(this.bullet, this.transform.position, this.transform.rotation);
            var shot3 = Instantiate(this.bullet, this.transform.position, this.transform.rotation);
            var shot4 = Instantiate(this.bullet, this.transform.position, this.transform.rotation);

            shot.transform.Rotate(0, 0, 0);
            shot2.transform.Rotate(0, 0, 180);
            shot3.transform.Rotate(0, 0, 270);
            shot4.transform.Rotate(0, 0, 90);


            // Each shot gets its own velocity of 6 units per second, paired with the rotation
            // given just above. Attack, vida and sound are left at the prefab's settings.
            shot.GetComponent<Rigidbody2D>().velocity = Vector2.left * 6;
            shot2.GetComponent<Rigidbody2D>().velocity = Vector2.right * 6;
            shot3.GetComponent<Rigidbody2D>().velocity = Vector2.up * 6;
            shot4.GetComponent<Rigidbody2D>().velocity = Vector2.down * 6;


            // This fires even when the spaceship does not exist.
            Invoke("DisparoPeriodic", Random.Range(this.minFireTime, this.maxFireTime));
        }
    }

    public override void UpdateIfAlive()
    {

    }
}
