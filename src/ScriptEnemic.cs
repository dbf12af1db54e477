/*
 * Controls a common enemy that drifts left at a set speed, turns to face the spaceship and fires
 * on a random timer. Player bullets reduce vida; at zero it explodes, adds valorPunts through
 * ControladorJoc and destroys itself. Touching the ship hurts the ship and destroys the enemy at
 * once. Subclasses can replace the aiming, firing, collision and hit handling through the virtual
 * methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptEnemic : MonoBehaviour
{

    public float speed = -2.0f;
    public float minFireTime = 1.0f;
    public float maxFireTime = 3.0f;


    public Sprite sprite1;
    public Sprite sprite2;
    public GameObject bullet;

    public AudioClip bulletSound;
    public int valorPunts = 20;

    public float vida = 1.0f;

    public int vidaBala = 1;
    public int attack = 1;

    protected Animator animador;
    protected SpriteRenderer spriteRenderer;
    protected bool isDead;
    private Rigidbody2D rigidNau;

    // Use this for initialization
    protected virtual void Start()
    {
        this.rigidNau = GetComponent<Rigidbody2D>();
        // The horizontal speed is set once here; only the dead branch of Update sets it again.
        rigidNau.velocity = new Vector2(speed, rigidNau.velocity.y);
        this.animador = GetComponent<Animator>();
        this.spriteRenderer = GetComponent<SpriteRenderer>();

        this.isDead = false;

        this.animador.enabled = false;
        Invoke("DisparoPeriodic", Random.Range(this.minFireTime, this.maxFireTime));

    }

    // Update is called once per frame
    void Update()
    {

        if (!this.isDead)
        {
            this.UpdateIfAlive();
        }
        else
        {
            // Once the enemy is dead, the vertical speed is dropped and only the horizontal drift
            // is kept.
            rigidNau.velocity = new Vector2(speed, 0.0f);
        }
    }

    public virtual void UpdateIfAlive()
    {

        GameObject nau = GameObject.Find("spaceship");
        // Once the spaceship object no longer exists there is nothing to aim at.
        if (nau == null)
        {
            return;
        }
        Vector3 dir = nau.transform.position - this.transform.position;

        float rotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // AngleAxis by the aim angle minus 180 degrees points the object's negative x side at the
        // ship. A ship straight to the left gives 180, so there is no rotation.
        transform.rotation = Quaternion.AngleAxis(rotation - 180, Vector3.forward);
    }

    public virtual void DisparoPeriodic()
    {

        if (!this.isDead)
        {
            GameObject nau = GameObject.Find("spaceship");
            if (nau != null)
            {
                // The bullet prefab needs ScriptFocEnemic, whose attack and vida are set from this
                // enemy.
                var shot = Instantiate(this.bullet, this.transform.position, this.transform.rotation);

                ScriptFocEnemic scriptFocEnemic = shot.GetComponent<ScriptFocEnemic>();

                scriptFocEnemic.attack = this.attack;
                scriptFocEnemic.vida = this.vidaBala;

                AudioSource.PlayClipAtPoint(bulletSound, this.transform.position, 1.3f);
                this.turnOnLights();
                this.Invoke("turnOffLights", 0.5f);
            }

            // The shot is rescheduled even when no ship is found, so firing resumes if one
            // appears. The chain stops once isDead is set.
            Invoke("DisparoPeriodic", Random.Range(this.minFireTime, this.maxFireTime));
        }
    }

    // Called when enimy goes out of the scene
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Called when collides
    void OnTriggerEnter2D(Collider2D obj)
    {
        string nom = obj.gameObject.name;

        // Instantiate appends (Clone) to the prefab name, so these names match spawned player
        // projectiles.
        if (nom == "bullet(Clone)" || nom == "laser(Clone)")
        {
            if (!this.isDead)
            {
                this.haveBeenShot(obj);
            }
        }

        if (nom == "spaceship")
        {
            this.playerColision(obj);
        }
    }

    private void selfDestroyCoroutine()
    {

        Destroy(this.gameObject);
    }

    protected virtual void playerColision(Collider2D obj)
    {

        ScriptNauBasic naubasic = obj.gameObject.GetComponent<ScriptNauBasic>();

        GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), this.transform.position, Quaternion.identity);

        Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
        // The explosion is given the enemy's speed so it keeps drifting with the rest.
        explosionBody.velocity = new Vector2(speed, explosionBody.velocity.y);

        naubasic.Colision(100);

        Destroy(gameObject);

    }

    protected virtual void haveBeenShot(Collider2D obj)
    {

        ScriptFocNau focNau = obj.gameObject.GetComponent<ScriptFocNau>();

        float attack = focNau.GetAttack();
        GameObject explosio = obj.gameObject.GetComponent<ScriptFocNau>().efecteImpacte;

        this.vida -= attack;

        Instantiate(explosio, obj.bounds.center, Quaternion.Inverse(transform.rotation));
        // With the default vida of 1, one hit of attack 1 or more kills.
        if (this.vida <= 0)
        {
            this.isDead = true;
            // isDead stops further bullet hits in the same frame from counting again, as Destroy
            // only takes effect at the end of the frame.
            this.gameObject.layer = 2;

            this.spriteRenderer.color = Color.white;

            GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), this.transform.position, Quaternion.identity);

            Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
            explosionBody.velocity = new Vector2(speed, explosionBody.velocity.y);

            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);

            // The points go to the object named Controlador, whose ControladorJoc may raise the
            // level and spawn a powerup or a boss.
            this.afegirPunts();

            Destroy(obj.gameObject);
            this.selfDestroyCoroutine();

        }
        else
        {
            Destroy(obj.gameObject);
        }

    }

    private void afegirPunts()
    {

        GameObject controlador = GameObject.Find("Controlador");
        ControladorJoc controladorJoc = controlador.GetComponent<ControladorJoc>();
        controladorJoc.AfegirPunts(this.valorPunts);
    }

    public void turnOnLights()
    {
        this.spriteRenderer.sprite = this.sprite2;
    }

    public void turnOffLights()
    {
        this.spriteRenderer.sprite = this.sprite1;
    }
}
