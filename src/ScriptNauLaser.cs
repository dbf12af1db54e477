/*
 * A laser-armed ship: Fire hands firing to the child "Laser" component instead of spawning
 * bullets, engine particles come from a single "Particle System" child, and attack power-ups also
 * widen the beam.
 */
using UnityEngine;

public class ScriptNauLaser : ScriptNauBasic {

    private laserScript laser;
    protected override void Start()
    {
        base.Start();
        laser = transform.Find("Laser").GetComponent<laserScript>();
    }
    public override void Fire()
    {
        laser.FireLaser();
   
    }

    protected override void disableParticles()
    {
        Transform partParticle = transform.Find("Particle System");
        ParticleSystem particle = partParticle.GetComponent<ParticleSystem>();
        particle.Stop();
        particle.Clear();
    }

    public override void AddAtackPowerUp()
    {
        atac = atac + 0.02f;
        laser.GrowLaser(0.25f);
    }
}
