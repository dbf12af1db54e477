/*
 * Makes a mine that, when it explodes, scatters four new mines from its position and then runs its
 * own death sequence. ExplodeMine is virtual, so the split happens on the timed explosion and also
 * when the inherited collision handler calls it.
 */
using UnityEngine;

/**
 * Clase que hereda de ScriptEnemicMina
 * Explota instanciando nuevas minas
**/

public class ScriptEnemicClusterMina : ScriptEnemicMina
{
    /// <summary>
    /// This prefab is cloned four times. It needs a ScriptEnemicMina and a Rigidbody2D for the
    /// calls below.
    /// </summary>
    public GameObject mina;

    /*
     * Sobrescribimos la función de ExplodeMine de la clase ScriptenemicMina
     * para instanciar nuevas minas en sus histances y añadir velocidades para que
     * tengan direccionalidad y no se queden estaticas unas encima de otras
    */

    protected override void ExplodeMine()
    {
        GameObject instance = Instantiate(mina, transform.position, transform.rotation);
        GameObject instance2 = Instantiate(mina, transform.position, transform.rotation);
        GameObject instance3 = Instantiate(mina, transform.position, transform.rotation);
        GameObject instance4 = Instantiate(mina, transform.position, transform.rotation);
        ScriptEnemicMina s1 = instance.GetComponent<ScriptEnemicMina>();
        ScriptEnemicMina s2 = instance2.GetComponent<ScriptEnemicMina>();
        ScriptEnemicMina s3 = instance3.GetComponent<ScriptEnemicMina>();
        ScriptEnemicMina s4 = instance4.GetComponent<ScriptEnemicMina>();

        // These values are set right after Instantiate, before each child's Start runs. Each child
        // gets a speed between -3 and 3 and explosion times from 1 up to a maximum drawn between 2
        // and 6.
        s1.speed = Random.Range(-3f, 3f);
        s1.SetExplosionTimes(1f, Random.Range(2f, 6f));
        s2.speed = Random.Range(-3f, 3f);
        s2.SetExplosionTimes(1f, Random.Range(2f, 6f));
        s3.speed = Random.Range(-3f, 3f);
        s3.SetExplosionTimes(1f, Random.Range(2f, 6f));
        s4.speed = Random.Range(-3f, 3f);
        s4.SetExplosionTimes(1f, Random.Range(2f, 6f));

        // Each pair of bounds sends one child into its own quadrant: left-down, left-up, right-up
        // and right-down. Each velocity component is at most 1 unit per second.
        instance.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1f, 0f), Random.Range(0f, -1f));
        instance2.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(0f, -1f), Random.Range(1f, 0f));
        instance3.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(1f, 0f), Random.Range(0f, 1f));
        instance4.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(0f, 1f), Random.Range(-1f, 0f));

        // Marks the parent dead and removes it one second later through selfDestroyCoroutine.
        isDead = true;
        spriteRenderer.color = Color.white;
        animador.SetBool("IsGameOver", true);
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);
        Invoke("selfDestroyCoroutine", 1f);
        
    }

}
