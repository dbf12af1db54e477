using UnityEngine;

/* 
 * Clase que hereda de Monobehaviour y que se usa en los disparos del jugador
 * 
 * Contiene el script de la bala básica así como las de los power-ups
 * 
 * Esta clase contempla los métodos de las balas tales como el desplazamiento hacia derecha,
 * la destrucción del proyectil y la velocidad y fuerza del mismo
 * 
 * Cara a añadir más armas, se pueden generar class hijas de esta con características propias
 */

public class ScriptFocNau : MonoBehaviour
{
    private Rigidbody2D rigidBala;

    /** Efecte d'impacte per quan la bala impacta **/
    public GameObject efecteImpacte;
    /* Velocitat de la bala */
    public int speed = 6;

    // Contiene la fuerza del proyectil que se analiza cuando impacta con un enemigo para hacerle daño
    // Posee un get y set para poder ser usado por otras clases.
    public float attack = 1f;
    
    // Método que define la velocidad de la bala para que se desplace horizontalmente
    public virtual void Start()
    {
        rigidBala = GetComponent<Rigidbody2D>();
        // Only horizontal speed is set; any vertical velocity is kept.
        rigidBala.velocity = new Vector2(speed, rigidBala.velocity.y);
    }
    // Método que se ejecuta cuando la bala sale de los límites de la cámara
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    // Método que cambia la velocidad de la bala
    public void SetSpeed(int velocitat)
    {
        // rigidBala is set in Start, so calling this before Start has run fails.
        rigidBala.velocity = new Vector2(velocitat, rigidBala.velocity.y);
    }
    // Método que cambia la fuerza de la bala
    public void SetAttack(float atac)
    {
        attack = atac;
    }
    public float GetAttack()
    {
        return attack;
    }

    
    
}
