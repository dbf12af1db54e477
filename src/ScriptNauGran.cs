using UnityEngine;

public class ScriptNauGran : ScriptNauBasic
{

    /// <summary>
    /// Two bullets spawn, 0.46 above and 0.43 below centre, each with the ship's attack and bullet
    /// scale, and one sound for both.
    /// </summary>
    public override void Fire()
    {
        Vector3 position1 = transform.position;
        Vector3 position2 = transform.position;
        position1.x += 0.75f;
        position1.y += 0.46f;
        position2.x += 0.75f;
        position2.y -= 0.43f;
        GameObject bala1 = Instantiate(bullet, position1, Quaternion.Inverse(transform.rotation));
        GameObject bala2 = Instantiate(bullet, position2, Quaternion.Inverse(transform.rotation));
        PrepareBullet(bala1);
        PrepareBullet(bala2);
        AudioSource.PlayClipAtPoint(bulletSound, transform.position);
    }

    /// <summary>
    /// This ship gains 0.25 attack per pick-up, half the base gain, with the same 0.75 bullet-scale
    /// cap.
    /// </summary>
    public override void AddAtackPowerUp()
    {
        atac = atac + 0.25f;
        if (bulletScale < 0.75)
        {
            bulletScale = bulletScale + 0.03f;
        }
    }

}
