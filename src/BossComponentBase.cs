/*
 * A destructible part of a boss phase. It stays inert until its phase activates it, then turns to
 * face the spaceship each frame and fires on a random timer. Player bullets lower its vida, and at
 * zero it plays an explosion and hands itself to the parent BossFaseBase, which destroys it and
 * decides whether the phase is over. Activate and Deactivate switch its layer between 0 and 2
 * along with the active flag.
 */
using UnityEngine;

public class BossComponentBase : MonoBehaviour
{

    private bool active, isDead;
    private BossFaseBase fase;
    public float vida;
    private Animator animador;
    public float minFireTime, maxFireTime;

    public int vidaBala = 1;
    public int attack = 1;

    public Sprite sprite1;
    public Sprite sprite2;
    protected SpriteRenderer spriteRenderer;
    public GameObject bullet;

    public AudioClip bulletSound;
    // Use this for initialization
    void Start()
    {
        // The parent must carry BossFaseBase, since dead reports to it.
        this.fase = this.transform.parent.GetComponent<BossFaseBase>();
        this.animador = GetComponent<Animator>();
        this.active = false;
        this.isDead = false;
        this.gameObject.layer = 2;
        this.spriteRenderer = GetComponent<SpriteRenderer>();

        this.animador.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (this.active && !this.isDead)
        {
            this.updateRoutine();
        }

    }

    protected virtual void updateRoutine()
    {
        this.move();
    }

    protected virtual void move()
    {

        GameObject nau = GameObject.Find("spaceship");
        if (nau == null)
        {
            return;
        }
        Vector3 dir = nau.transform.position - this.transform.position;

        float rotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // The object is turned by the aim angle minus 180 degrees, so its negative x side points
        // at the ship. With the ship straight to the left, Atan2 gives 180 and the rotation is 0.
        transform.rotation = Quaternion.AngleAxis(rotation - 180, Vector3.forward);
    }

    protected virtual void shoot()
    {
        if (this.active && !this.isDead)
        {
            GameObject nau = GameObject.Find("spaceship");
            if (nau != null)
            {
                var shot = Instantiate(this.bullet, this.transform.position, this.transform.rotation);

                ScriptEnemic scriptEnemic = shot.GetComponent<ScriptEnemic>();

                this.turnOnLights();

                if (scriptEnemic != null)
                {
                    // A shot that is itself an enemy is set to award no points when destroyed.
                    scriptEnemic.valorPunts = 0;
                }

                ScriptFocEnemic focEnemic = shot.GetComponent<ScriptFocEnemic>();

                if (focEnemic != null)
                {
                    focEnemic.attack = this.attack;
                    focEnemic.vida = this.vidaBala;
                    AudioSource.PlayClipAtPoint(bulletSound, this.transform.position, 1.3f);
                    // The lights are switched off again only for shots that carry ScriptFocEnemic.
                    this.Invoke("turnOffLights", 0.5f);
                }



            }

            // Each call schedules the next one after a random delay between minFireTime and
            // maxFireTime, so firing stops by itself once the component is inactive or dead.
            Invoke("shoot", Random.Range(this.minFireTime, this.maxFireTime));
        }
    }

    public void Activate()
    {
        this.active = true;
        this.gameObject.layer = 0;

        Invoke("shoot", Random.Range(this.minFireTime, this.maxFireTime));
    }

    public void Deactivate()
    {
        this.active = false;
        this.gameObject.layer = 2;

    }

    private void dead()
    {

        this.isDead = true;

        this.gameObject.layer = 2;

        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);

        Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), this.transform.position, Quaternion.identity);

        this.fase.ComponentDied(this.gameObject);

    }

    private void selfDestroyCoroutine()
    {

        Destroy(this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        string nom = obj.gameObject.name;

        if (nom == "bullet(Clone)" || nom == "laser(Clone)")
        {
            if (!this.isDead)
            {
                this.haveBeenShot(obj);
            }
        }
    }

    protected virtual void haveBeenShot(Collider2D obj)
    {

        // While the component is inactive a hit does nothing, and the bullet is not destroyed.
        if (this.active)
        {
            ScriptFocNau focNau = obj.gameObject.GetComponent<ScriptFocNau>();

            float attack = focNau.GetAttack();
            GameObject explosio = obj.gameObject.GetComponent<ScriptFocNau>().efecteImpacte;

            // With vida 3 and attack 1, the third hit brings vida to 0 and calls dead.
            this.vida -= attack;

            Instantiate(explosio, obj.bounds.center, Quaternion.Inverse(transform.rotation));
            if (this.vida <= 0)
            {

                this.dead();
                Destroy(obj.gameObject);

            }
            else
            {
                Destroy(obj.gameObject);
            }
        }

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
