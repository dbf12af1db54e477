/*
 * Controls the player ship. Start records the starting health and the full health-bar width, hides
 * the shield and enables control. Each frame, Update turns the input axes into Rigidbody2D
 * velocity inside a box of ±8.4 by ±4.4 and fires when ShootOrNot returns true. Colision either
 * spends the shield or lowers health and shrinks the bar, and at zero health GameOver stops the
 * ship, spawns an explosion and, a second later, calls the controller's GameOver. Power-up scripts
 * call AddAtackPowerUp, AddEnergy and AddShield, and subclasses override Fire, disableParticles
 * and AddAtackPowerUp to change the weapon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScriptNauBasic : MonoBehaviour {

    /// <summary>
    /// The prefab must have a child named "Particle System" and a ScriptFocNau component, because
    /// PrepareBullet looks up both.
    /// </summary>
    public GameObject bullet;
    public AudioClip bulletSound;
    public bool canControl;
    public float speed;
    /// <summary>
    /// The value at Start is kept as vidaInicial, the maximum that AddEnergy refills to and that
    /// the bar scales against.
    /// </summary>
    public int vida;
    public float atac;
    public bool shield;
    public Sprite sprite1;
    public Sprite sprite2;


    protected Animator animador;
    public SpriteRenderer spriteRenderer;
    private RectTransform barraVida; //Rectangle de la barra de vida
    private int vidaInicial;
    /// <summary>
    /// Bar width is vida * rectInicialX / vidaInicial, so with 10 starting health and a bar 200
    /// wide, 7 health gives 140.
    /// </summary>
    private float rectInicialX;
    protected float bulletScale;

    private ControladorJoc controladorJoc;
    // Use this for initialization
    protected virtual void Start () {
        vidaInicial = vida;
        animador = GetComponent<Animator>();
        animador.enabled = false;
        // Needs scene objects named "BarraBackground" and "Controlador" and a child named
        // "Shield", or these lookups throw.
        barraVida = GameObject.Find("BarraBackground").GetComponent<RectTransform>();
        rectInicialX = barraVida.sizeDelta.x;
        transform.Find("Shield").gameObject.SetActive(false);
        controladorJoc = GameObject.Find("Controlador").GetComponent<ControladorJoc>();
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        EnableControls();
	}
	
	// Update is called once per frame
	void Update () {
        Rigidbody2D body = GetComponent<Rigidbody2D>();


        if (canControl) // EnableControls o DisableControls en cas de mort.
        {

            // A direction is accepted only while the ship is still inside the bound it moves
            // toward. At x 8.5, right input gives zero x velocity, while left input still moves
            // the ship back.
            if (Input.GetAxis("Horizontal") > 0 && body.position.x < 8.4)
            {
                body.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, body.velocity.y);
            }
            else if (Input.GetAxis("Horizontal") < 0 && body.position.x > -8.4)
            {
                body.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, body.velocity.y);
            }
            else
                body.velocity = new Vector2(0, body.velocity.y);
           
            
            
            if (Input.GetAxis("Vertical") > 0 && body.position.y < 4.4)
            {
                body.velocity = new Vector2(body.velocity.x, Input.GetAxis("Vertical") * speed);
            }
            else if (Input.GetAxis("Vertical") < 0 && body.position.y > -4.4)
            {
                body.velocity = new Vector2(body.velocity.x, Input.GetAxis("Vertical") * speed);
            }
            else
                body.velocity = new Vector2(body.velocity.x, 0);

            // The default ShootOrNot is true only on the frame Fire1 goes down, so each press
            // gives one shot.
            if (ShootOrNot())
            {
                Fire();
            }
        }
        else
        {
            body.velocity = new Vector2(0, 0);
        }
	}

    public virtual bool ShootOrNot()
    {
        return Input.GetButtonDown("Fire1");
    }
    public virtual void Fire()
    {
        Vector3 position = transform.position;
        position.x += 0.75f;
        GameObject bala = Instantiate(bullet, position, Quaternion.Inverse(transform.rotation));
        PrepareBullet(bala);
        AudioSource.PlayClipAtPoint(bulletSound, transform.position);
    }

    /// <summary>
    /// A new shot takes the ship's bullet scale and attack.
    /// </summary>
    protected void PrepareBullet(GameObject bala)
    {
        // The particle child is set to 1 + bulletScale outright, while the bullet adds bulletScale
        // to the prefab's own scale.
        bala.transform.Find("Particle System").localScale = new Vector3(1f + bulletScale, 1f + bulletScale, 1 + bulletScale);
        bala.transform.localScale = new Vector3(bala.transform.localScale.x + bulletScale, bala.transform.localScale.y + bulletScale, bala.transform.localScale.z + bulletScale);
        ScriptFocNau focScript = bala.GetComponent<ScriptFocNau>();
        focScript.SetAttack(atac);
    }

    void OnCollisionEnter2D(Collision2D obj)
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        string etiqueta = obj.gameObject.tag;
        if (etiqueta == "limitx")
        {
            Vector2 newVelocity = body.velocity;
            newVelocity.Set(0, body.velocity.y);
            body.velocity = newVelocity;
        }
        if (etiqueta == "limity")
        {
            Vector2 newVelocity = body.velocity;
            newVelocity.Set(body.velocity.x, 0);
            body.velocity = newVelocity;
        }
    }

    public void Colision(int attack)
    {
        // A ship already destroyed takes no more hits, so the game ends only once.
        if (vida <= 0)
        {
            return;
        }
        // A shield absorbs one whole hit of any size and is then removed.
        if (!shield)
        {
            vida = vida - attack;
            barraVida.sizeDelta = new Vector2((vida*rectInicialX) / vidaInicial, barraVida.sizeDelta.y); //Actualitza la barra
            if (vida <= 0)
            {
                GameOver();
            }
        } else
        {
            RemoveShield();
        }

    }

    public void GameOver()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);
        DisableControls();
        disableParticles();
        spriteRenderer.enabled = false;
        GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"),transform.position,Quaternion.identity);
        Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
        explosionBody.velocity = new Vector2(0, explosionBody.velocity.y); //Parem l'explosió perquè no es mogui amb l'escenari.

        //Aturem la musica de fons.
        controladorJoc.StopMusic();
        // Invoke calls by method name after one second of scaled time, so renaming
        // GameOverCoroutine breaks the call, and a paused game delays it.
        Invoke("GameOverCoroutine", 1);


    }
    protected virtual void disableParticles()
    {
        // The base ship needs both engine children, and ScriptNauLaser overrides this method for
        // its single particle child. Clear also removes particles already emitted.
        Transform partDreta = transform.Find("ParticulesMotorDreta");
        Transform partEsquerra = transform.Find("ParticulesMotorEsquerra");
        ParticleSystem esquerra = partEsquerra.GetComponent<ParticleSystem>();
        ParticleSystem dreta = partDreta.GetComponent<ParticleSystem>();
        esquerra.Stop();
        esquerra.Clear();
        dreta.Stop();
        dreta.Clear();
    }
    void GameOverCoroutine()
    {
        
        spriteRenderer.enabled = false;
        controladorJoc.GameOver();
    }

    void DisableControls()
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        canControl = false;
        body.velocity = new Vector2(0, 0);
    }
    void EnableControls()
    {
        canControl = true;
    }

    public virtual void AddAtackPowerUp()
    {
        atac = atac + 0.5f;
        // The cap is checked before adding, so bulletScale stops growing at the first step that
        // reaches 0.75, at most 0.03 above it. Attack keeps rising by 0.5 with no limit.
        if (bulletScale < 0.75)
        {
            bulletScale = bulletScale + 0.03f;
        }
    }

    public void AddEnergy()
    {
        // Heals one point up to the starting health; at full health it awards 100 points instead.
        if (vida < vidaInicial)
        {
            vida++;
            barraVida.sizeDelta = new Vector2((vida * rectInicialX) / vidaInicial, barraVida.sizeDelta.y); //Actualitza la barra
        }
        else
        {
            controladorJoc.AfegirPunts(100);
        }
    }

    public void AddShield()
    {
        // A second shield pickup while shielded turns into 100 points instead of stacking.
        if (!shield)
        {
            transform.Find("Shield").gameObject.SetActive(true);
            shield = true;

        }
        else
        {
            controladorJoc.AfegirPunts(100);
        }
    }

    void RemoveShield()
    {
        transform.Find("Shield").gameObject.SetActive(false);
        shield = false;
    }

    /// <summary>
    /// laserScript switches to sprite2 while the beam fires and back to sprite1 when it stops.
    /// </summary>
    public void turnOnLights()
    {
        spriteRenderer.sprite = sprite2;
    }
    public void turnOffLights()
    {
        spriteRenderer.sprite = sprite1;
    }
}
