/*
 * Drives a boss made of phase children. Each frame it pushes the body at a fixed horizontal speed
 * until it passes a left limit, then starts the first phase once. Each phase reports back through
 * FaseOver, which lights the body for a second before starting the next phase. After the last
 * phase the boss explodes, tells ControladorJoc and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossBase : MonoBehaviour
{
    public int valorpunts;
    public float speed;

    public float limit;

    private int faseActual;
    /// <summary>
    /// Holds every direct child in hierarchy order, the Sprite child included, so the count used in
    /// nextFase covers it too.
    /// </summary>
    private List<GameObject> fases;
    private bool isDead, firstFase;
    private ControladorJoc controladorJoc;

    private Animator animador;

    public Sprite sprite1;
    public Sprite sprite2;
    protected SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        this.faseActual = -1;

        this.controladorJoc = GameObject.Find("Controlador").GetComponent<ControladorJoc>();

        this.animador = GetComponent<Animator>();
        this.fases = new List<GameObject>();
        this.spriteRenderer = this.transform.Find("Sprite").GetComponent<SpriteRenderer>();
        this.isDead = false;
        this.firstFase = false;

        foreach (Transform child in transform)
        {
            fases.Add(child.gameObject);
        }

        this.animador.enabled = false;
        this.turnOnLights();
    }

    // Update is called once per frame
    void Update()
    {
        if (!this.isDead)
        {
            this.move();
        }
    }

    private void nextFase()
    {
        this.turnOnLights();
        // faseActual begins at -1, so the first call lands on index 0. With three children, steps
        // 0 and 1 start phases, and reaching 2 fails the test below and ends the boss.
        this.faseActual++;

        if (this.faseActual < this.fases.Count - 1)
        {
            // The delay keeps the lights on for one second before nextFaseLightsOff reads
            // faseActual and starts that phase.
            Invoke("nextFaseLightsOff", 1);
        }
        else
        {
            GameObject explosio = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), this.transform.position, Quaternion.identity);
            explosio.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);

            this.controladorJoc.FinalitzaMonstre();
            Destroy(this.gameObject);
        }
    }

    private void nextFaseLightsOff()
    {
        this.turnOffLights();
        this.fases[this.faseActual].GetComponent<BossFaseBase>().StartFase();
    }

    public void FaseOver()
    {
        nextFase();
    }

    public void move()
    {

        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();

        rigidBody.velocity = new Vector2(this.speed, 0);

        // Smaller x is further left. Past the limit the horizontal push is cancelled on every
        // frame, since the line above sets it again each time.
        if (transform.position.x < this.limit)
        {
            rigidBody.velocity = new Vector2(0, rigidBody.velocity.y);
            // The firstFase flag makes sure the first phase starts only once, even though move
            // runs every frame, and the lights then stay as the phases set them.
            if (!this.firstFase)
            {
                this.turnOffLights();
                this.controladorJoc.IniciPrimeraFaseMonstre();
                this.firstFase = true;
                this.nextFase();
            }
        }
        else if (rigidBody.velocity.x < -0.8f)
        {
            rigidBody.velocity = rigidBody.velocity + new Vector2(0.002f, rigidBody.velocity.y);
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
