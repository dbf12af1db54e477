using UnityEngine;


/**
 * Clase que gestiona el posible asteroide
 * Este objeto desplaza sus posición de forma lateral
 * Hay asteroides que contienen powerups en caso de ser destruidos
 * así como los que no llevan powerups
**/

public class ScriptRoca : MonoBehaviour {

    // Listado de posibles powerups que puede llevar el asteroide
    public GameObject[] powerUps;


    /// <summary>
    /// Set on the first valid hit so that overlapping triggers in one frame cannot destroy the rock
    /// twice.
    /// </summary>
    private bool isDead;

    // Método que determina una velocidad y rotaciones
    private void Start()
    {
        Rigidbody2D rock = GetComponent<Rigidbody2D>();
        rock.velocity = new Vector2(speed, rock.velocity.y);
        // Random.Range with int arguments gives a whole value from -200 to 199 degrees per second.
        rock.angularVelocity = Random.Range(-200, 200);
    }
    // Velocidad de roca
    public int speed = -5;
    // Metodo que destruye el asteroide cuando no se ve
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Método que determina los objetos que hacen que asteroide se destruya
    // permite la colisión entre él y el jugador quitandole vida
    private void OnTriggerEnter2D(Collider2D obj)
    {
        string nameHit = obj.gameObject.name;
        if (!isDead)
        {
            if (nameHit == "bullet(Clone)" || nameHit == "laser(Clone)")
            {
                GameObject impacto = obj.gameObject.GetComponent<ScriptFocNau>().efecteImpacte;
                // The impact effect is placed at the bullet's bounds minimum, not its centre.
                Instantiate(impacto, obj.bounds.min, Quaternion.Inverse(transform.rotation));
                gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                isDead = true;
                Destroy(obj.gameObject);
                destrueixRoca();

            }
            if (nameHit == "spaceship")
            {
                isDead = true;
                ScriptNauBasic playerScript = obj.gameObject.GetComponent<ScriptNauBasic>();
                Destroy(gameObject);
                // A rock that hits the player costs 100 damage and drops no power-up.
                playerScript.Colision(100);
            }
        }
    }

    // Metodo para destruir el asteroide de forma correcta.
    // Determina si se debe de instanciar un powerup o no y la explosión así como
    // destruir el objeto de forma correcta.
    private void destrueixRoca()
    {
        // Only the value 8 out of 0 to 74 drops a power-up, a 1 in 75 chance per rock shot down.
        int random = Random.Range(0, 75);
        if (random == 8)
        {
            // powerUps must not be empty, or this draw and the index fail.
            int randomindex = Random.Range(0, powerUps.Length);
            Instantiate(powerUps[randomindex], transform.position, Quaternion.identity);
        }
        GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), transform.position, Quaternion.identity);
        Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
        // The explosion keeps the rock's horizontal speed so it scrolls with the scene.
        explosionBody.velocity = new Vector2(speed, explosionBody.velocity.y);

        Destroy(gameObject);
    }
}
