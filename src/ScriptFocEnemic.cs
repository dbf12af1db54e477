using UnityEngine;



/* 
 * Clase que es la clase base de los proyectiles que
 * instancian los enemigos
*/

public class ScriptFocEnemic : MonoBehaviour {

    public GameObject efecteImpacte;

    public float vida;

    public float speed = -6f;

    public int attack;


    // Método que al instanciarse le da una velocidad hacia la posición
    // del jugador
    public virtual void Start() {
        Rigidbody2D rigidBala = GetComponent<Rigidbody2D>();
        GameObject player = GameObject.Find("spaceship");
        // The speed is the unnormalised offset, so a shot fired from farther away moves faster.
        Vector3 direction = player.transform.position - transform.position;
        rigidBala.velocity = direction;
    }

    /** Detecció de XOC amb obstacle **/
    protected virtual void OnTriggerEnter2D(Collider2D obj)
    {
        string nameHit = obj.gameObject.name;
        // Only the player's basic bullet, matched by its clone name, can damage this projectile.
        if (nameHit == "bullet(Clone)")
        {
            hitByOtherBullet(obj);
        }
        else if (nameHit == "spaceship")
        {
            hitPlayer(obj);
        }
    }

    // Método que detecta cuando el proyeil es golpeado y le quita vida,
    // así como también destruye la bala que le ha golpeado
    protected virtual void hitByOtherBullet(Collider2D obj)
    {
        // Each hit removes one point of vida whatever the bullet's attack value.
        vida--;
        if (vida <= 0)
        {
            // The final hit uses the bullet's own impact effect; earlier hits use this
            // projectile's effect.
            GameObject impacto = obj.gameObject.GetComponent<ScriptFocNau>().efecteImpacte;
            Instantiate(impacto, obj.bounds.center, Quaternion.Inverse(transform.rotation));
            Destroy(obj.gameObject);
            dead();

        }
        else
        {
            Instantiate(efecteImpacte, obj.bounds.center, Quaternion.Inverse(transform.rotation));
            Destroy(obj.gameObject);
        }
    }

    // Método que destruye el proyectil
    protected virtual void dead()
    {
        Destroy(gameObject);
    }

    // Método que informa al jugador que le ha chocado un proyectil
    protected virtual void hitPlayer(Collider2D obj)
    {

        ScriptNauBasic playerScript = obj.gameObject.GetComponent<ScriptNauBasic>();
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);
        Instantiate(efecteImpacte, obj.bounds.center, Quaternion.Inverse(transform.rotation));
        playerScript.Colision(attack);
    }

    // Método que cuando el proyectil deja de estar visible en la cámara se destruye
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

}
