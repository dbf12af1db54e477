/*
 * Controls an enemy missile that picks one of two flight modes when it spawns. It either flies
 * straight along Vector2.left scaled by speed, or zigzags between 2.75 units above and below its
 * spawn height, steered by Update. The player's bullet and laser clones lower its vida by their
 * attack value, and at zero it marks itself dead, explodes and is destroyed. Touching the
 * spaceship explodes it and passes attack to the player's Colision.
 */
using UnityEngine;


/**
 * Clase que hereda de la clase ScriptFocEnemic
 * Esta bala será un misil que irá en línea recta o
 * se movera sinusoidalmente hacia la posición del jugador
 * 
 **/

public class ScriptMisilEnemic : ScriptFocEnemic {

    // Variables derivados del movimiento sinusoidal
    float initialPositionY;
    private Rigidbody2D rigidMisil;
    private Vector3 newposition;
    private bool baixant;
    private int moviment;

    // Variables que informarán para destruir el misil
    protected Animator animador;
    protected SpriteRenderer spriteRenderer;




    /// <summary>
    /// This is set only by a killing hit. After that, Update holds the missile still and further
    /// bullet hits are ignored.
    /// </summary>
    protected bool isDead;

    
    /// <summary>
    /// Replaces the base Start, so this missile never aims at the player when it spawns.
    /// </summary>
    public override void Start()
    {
        rigidMisil = GetComponent<Rigidbody2D>();
        initialPositionY = transform.position.y;
        rigidMisil.velocity = transform.forward;
        newposition = transform.position;
        newposition.y -= 0.01f;
        baixant = true;
        // The integer Range excludes its maximum, so moviment is 0 (straight) or 1 (zigzag) with
        // even odds.
        moviment = Random.Range(0, 2);
        if(moviment == 0)
        {
            rigidMisil.velocity = Vector2.left * speed;
        }
        animador = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        
    }

    private void Update()
    {
        if (!isDead)
        {
            if (moviment == 1)
            {
                if (baixant)
                {
                    // The target's x sits at the current x minus speed, so the horizontal velocity
                    // stays -speed. Its y moves 3.75 units per second, which is about 0.0625 per
                    // frame at 60 frames per second.
                    newposition = new Vector3(transform.position.x - speed, newposition.y - 3.75f * Time.smoothDeltaTime, newposition.z);
                }
                else
                {
                    newposition = new Vector3(transform.position.x - speed, newposition.y + 3.75f * Time.smoothDeltaTime, newposition.z);
                }
                // The gap to the target is also used as the velocity, and the sprite is turned to
                // that heading plus a 180-degree offset.
                Vector3 diference = newposition - transform.position;
                float angle = (Mathf.Atan2(diference.y, diference.x) * Mathf.Rad2Deg);
                transform.rotation = Quaternion.AngleAxis(angle - 180, Vector3.forward);
                rigidMisil.velocity = diference;

                // From the spawn height the target first falls 2.75 units, then swings 5.5 units
                // between the bounds. At 3.75 units per second each swing takes about 1.5 seconds.
                if (newposition.y <= initialPositionY - 2.75f)
                {
                    baixant = false;
                }
                if (newposition.y >= initialPositionY + 2.75f)
                {
                    baixant = true;
                }
            }
        }
        else
        {
            rigidMisil.velocity = new Vector2(0, 0);
        }
    }

    /** Detecció de XOC amb obstacle **/
    protected override void OnTriggerEnter2D(Collider2D obj)
    {
        string nameHit = obj.gameObject.name;
        if (nameHit == "bullet(Clone)" || nameHit == "laser(Clone)")
        {
            hitByOtherBullet(obj);
        }
        else if (nameHit == "spaceship")
        {
            hitPlayer(obj);
        }
    }


    protected override void hitByOtherBullet(Collider2D obj)
    {
        if (!isDead)
        {
            // Damage equals the hitting bullet's attack, so with vida 3 and attack 1 the third hit
            // kills. Hits that leave vida above zero only show the impact effect and remove the
            // bullet.
            vida -= obj.GetComponent<ScriptFocNau>().GetAttack();
            if (vida <= 0)
            {
                isDead = true;
                // Moving to the Ignore Raycast layer takes the dying missile out of raycasts.
                gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                GameObject impacto = obj.gameObject.GetComponent<ScriptFocNau>().efecteImpacte;
                Instantiate(impacto, obj.bounds.center, Quaternion.Inverse(transform.rotation));
                Destroy(obj.gameObject);
                GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), transform.position, Quaternion.identity);
                explosion.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
                explosionBody.velocity = new Vector2(speed * -1, explosionBody.velocity.y);
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);
                dead();
               

            }
            else
            {
                Instantiate(efecteImpacte, obj.bounds.center, Quaternion.Inverse(transform.rotation));
                Destroy(obj.gameObject);
            }
        }
        
    }

    /// <summary>
    /// This method has no isDead check. Contact explodes the missile, deals attack to the player
    /// and destroys the missile, and the explosion gets no horizontal velocity.
    /// </summary>
    protected override void hitPlayer(Collider2D obj)
    {
        
        ScriptNauBasic playerScript = obj.gameObject.GetComponent<ScriptNauBasic>();
        GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), transform.position, Quaternion.identity);
        explosion.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
        explosionBody.velocity = new Vector2(0, explosionBody.velocity.y);
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);
        playerScript.Colision(attack);
        Destroy(gameObject);
    }


}
