/*
 * Continuous laser for the laser ship. FireLaser restarts the Fire coroutine, which runs every
 * frame while Fire1 is held: it casts a 2D ray 16.3 units to the right and draws the line to the
 * hit point or to full length. On a hit, it spawns a "Prefabs/laser" projectile at that point
 * carrying the ship's attack. When the button is released, the loop ends, the line and light are
 * hidden, the looping sound stops and the ship's sprite is restored.
 */
using UnityEngine;
using System.Collections;

public class laserScript : MonoBehaviour {
    private LineRenderer laserLine;
    private ScriptNauLaser scriptNau;
    private GameObject bullet;
    private AudioSource sonidoLaser;
    private Light laserLight;
    // Use this for initialization
    void Start () {
        bullet = Resources.Load<GameObject>("Prefabs/laser");
        laserLine = GetComponent<LineRenderer>();
        laserLine.enabled = false;
        scriptNau = transform.parent.gameObject.GetComponent<ScriptNauLaser>();
        sonidoLaser = gameObject.AddComponent<AudioSource>();
        sonidoLaser.clip = Resources.Load<AudioClip>("Audio/Sounds/laser");
        sonidoLaser.loop = true;
        sonidoLaser.volume = 0.4f;
        scriptNau = GetComponentInParent<ScriptNauLaser>();
        laserLight = GetComponentInChildren<Light>();
    }
	
    public void FireLaser()
    {
        // Stopping by name before starting keeps a second press from running two loops at once.
        // The string form is needed because StopCoroutine(string) stops only coroutines started by
        // name.
        StopCoroutine("Fire");
        StartCoroutine("Fire");
    }

    public IEnumerator Fire()
    {
        laserLine.enabled = true;
        sonidoLaser.Play();
        scriptNau.turnOnLights();
        while (Input.GetButton("Fire1"))
        {
            Ray2D ray = new Ray2D(transform.position, Vector2.right);
            laserLight.enabled = true;
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right, 16.3f);
            laserLine.SetPosition(0, ray.origin);
            if (hit.collider == null)
            {
                laserLine.SetPosition(1, ray.GetPoint(16.3f));
            }
            else
            {

                laserLine.SetPosition(1, hit.point);
                // One projectile is spawned per frame while the beam touches a collider. Its
                // impact effect and that effect's direct children are shrunk to 0.25.
                GameObject b = Instantiate(bullet, transform.position, Quaternion.Inverse(transform.rotation));
                ScriptFocNau focLaser = b.GetComponent<ScriptFocNau>();
                focLaser.SetAttack(scriptNau.atac);
                focLaser.efecteImpacte.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                foreach (Transform child in focLaser.efecteImpacte.transform)
                {
                    child.localScale = new Vector3(0.25f,0.25f,0.25f);
                }
                b.transform.position = hit.point;
            }
            yield return null;
        }
        laserLine.enabled = false;
        laserLight.enabled = false;
        sonidoLaser.Stop();
        scriptNau.turnOffLights();

    }


    /// <summary>
    /// Widens both ends of the beam by growth; ScriptNauLaser passes 0.25 per attack power-up.
    /// </summary>
    public void GrowLaser(float growth)
    {
        laserLine.startWidth = laserLine.startWidth + growth;
        laserLine.endWidth = laserLine.endWidth + growth;
    }
    void OnBecameInvisible()
    {
    }
}
