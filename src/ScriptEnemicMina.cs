using UnityEngine;


/* 
 * Clase que hereda de la clase ScriptEnemic
 * Es un objeto estático que se mueve hacia la nave y explota pasados
 * unos determinados segundos
*/

public class ScriptEnemicMina : ScriptEnemic {

    // Variables que determinan el tiempo que pasa una vez en escena para que exploten automaticamente si no han chocado con la nave
    protected float explosioMin = 1f;
    protected float explosioMax = 7f;




    protected override void Start()
    {
        base.Start();
        animador.enabled = true;
    }

    public override void DisparoPeriodic()
    {
        if (!isDead)
        {
            // The timed explosion is set once here, at a random delay between explosioMin and
            // explosioMax seconds.
            Invoke("ExplodeMine", Random.Range(explosioMin, explosioMax));
        }
    }

    public override void UpdateIfAlive()
    {
        return;
    }


    // Método que ejecuta las acciones necesarias para que exploten por caducidad de tiempo
    protected virtual void ExplodeMine()
    {
        isDead = true;
        spriteRenderer.color = Color.white;
        // Scale and collider grow so the blast covers a wider area than the idle mine.
        transform.localScale = new Vector2(1.5f, 1.5f);
        GetComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        animador.enabled = false;
        // The sprite is cleared so that only the spawned explosion prefab is seen.
        spriteRenderer.sprite = null;
        GameObject explosion = Instantiate(Resources.Load<GameObject>("Prefabs/Explosion05"), transform.position, Quaternion.identity);
        explosion.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        Rigidbody2D explosionBody = explosion.GetComponent<Rigidbody2D>();
        // The explosion drifts opposite to speed, so it keeps pace with the scrolling the mine
        // had.
        explosionBody.velocity = new Vector2(speed * -1, explosionBody.velocity.y);

        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/explosio"), transform.position);
        Invoke("selfDestroyCoroutine", 1.5f);

    }

    // Método que comprueba si durante la colisión con la nave si esta estaba muerta y le quita vida
    // A diferencia que en la clase base que no comprobamos si esta esta muerta hara daño o no
    protected override void playerColision(Collider2D obj)
    {
        // A live mine explodes on contact; either way the player then takes 100 damage.
        if (!isDead)
        {
            // The timed explosion still pending is called off, so the mine explodes only once.
            CancelInvoke("ExplodeMine");
            ExplodeMine();
        }
        ScriptNauBasic playerScript = obj.gameObject.GetComponent<ScriptNauBasic>();
        playerScript.Colision(100);
    }

    // Método por si queremos modificar las variables de explosiónmax y explosionmin
    public void SetExplosionTimes(float min, float max)
    {
        // No check is made that min is below max; the caller keeps that order.
        explosioMin = min;
        explosioMax = max;
    }


}
