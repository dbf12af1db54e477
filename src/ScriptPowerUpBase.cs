/*
 * Base pickup: it drifts left at the speed set once in Start and is destroyed once off-screen. On
 * trigger contact with an object named exactly "spaceship", it passes that ship's script to the
 * overridable addToShip.
 */
using UnityEngine;

public class ScriptPowerUpBase : MonoBehaviour
{
    public float speed = -0.75f;

    void Start()
    {
        
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            body.velocity = new Vector2(speed, body.velocity.y);

    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        string name = obj.gameObject.name;
        if (name == "spaceship")
        {
             ScriptNauBasic nauScript = obj.gameObject.GetComponent<ScriptNauBasic>();
            addToShip(nauScript);
        }
    }
    
    public virtual void addToShip(ScriptNauBasic nauScript)
    {
       // Método virtual per sobreescriure
    }

}
