/*
 * Builds every prefab the game copies and the code for each of its four scenes, then loads the
 * Menu. Prepara first empties the engine and builds each prefab switched off, mostly through
 * helpers that add a body, a box and a sprite loaded by the object's name. It wires the prefabs
 * into each other's fields, then registers them all under "Prefabs/" plus their name. The scene
 * builders are closures over those same prefab objects, and nothing runs until the final frame,
 * whose end builds the Menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The editor's part of the host: the prefabs and the four scenes, built in code with the objects
/// and names that the scripts look up. The art is blank placeholders.
/// </summary>
public static class Joc
{
    /// <summary>The length of a frame, in seconds.</summary>
    public const float Frame = 0.02f;

    /// <summary>Starts over from nothing: prefabs, scenes, then the Menu scene.</summary>
    public static void Prepara()
    {
        // Clears the scene, the assets, the input and any pending scene load, so Prepara can run
        // again from nothing and Resources.Load makes fresh sprites.
        Engine.Reset();

        GameObject impacte = Prefab("impacte");
        impacte.AddComponent<ParticleSystem>();
        GameObject explosio = Prefab("Explosion05");
        explosio.AddComponent<Rigidbody2D>();
        // An unregistered sprite path gives a new sprite named after its last part, here
        // "explosio", and caches it, so later loads of the same path return the same sprite.
        explosio.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/explosio");

        GameObject bullet = Cos(Prefab("bullet"), 0.3f, 0.15f);
        bullet.AddComponent<ScriptFocNau>().efecteImpacte = impacte;
        Fill(bullet, "Particle System").AddComponent<ParticleSystem>();
        GameObject laser = Cos(Prefab("laser"), 0.3f, 0.15f);
        // Layer 2 is the layer Physics2D.Raycast skips and the one LayerMask.NameToLayer gives for
        // "Ignore Raycast", so rays pass through copies of this prefab.
        laser.layer = 2;
        laser.AddComponent<ScriptFocNau>().efecteImpacte = impacte;

        GameObject focEnemic = Cos(Prefab("focEnemic"), 0.3f, 0.3f);
        focEnemic.AddComponent<ScriptFocEnemic>().efecteImpacte = impacte;
        GameObject focFix = Cos(Prefab("focEnemicFix"), 0.3f, 0.3f);
        focFix.AddComponent<ScriptFocEnemicNoVelocity>().efecteImpacte = impacte;
        GameObject misil = Cos(Prefab("misil"), 0.6f, 0.2f);
        ScriptMisilEnemic scriptMisil = misil.AddComponent<ScriptMisilEnemic>();
        scriptMisil.efecteImpacte = impacte;
        // The missile flies left: its script sends it along Vector2.left * speed.
        scriptMisil.speed = 6;

        // Shared by the rock, which gets them as its drops, and by the game scene's spawner.
        GameObject[] powerUps =
        {
            PowerUp<ScriptPowerUpAtac>("powerUpAtac"),
            PowerUp<ScriptPowerUpVida>("powerUpVida"),
            PowerUp<ScriptPowerUpShield>("powerUpShield"),
        };
        GameObject roca = Cos(Prefab("roca"), 1, 1);
        roca.AddComponent<ScriptRoca>().powerUps = powerUps;

        // Easiest first: the spawner opens one more of them each level.
        GameObject[] enemyShip =
        {
            Enemic<ScriptEnemic>("enemic", focEnemic, 1, 20),
            Enemic<ScriptEnemicMovil>("enemicMovil", focEnemic, 1, 30),
            Enemic<ScriptEnemic4Disparos>("enemic4Disparos", focFix, 2, 40),
            Enemic<ScriptEnemicSniper>("enemicSniper", focEnemic, 2, 50),
            Enemic<ScriptEnemic8Disparos>("enemic8Disparos", focFix, 3, 60),
            Enemic<ScriptEnemic>("enemicMisil", misil, 3, 80),
        };
        // Mines get no shot. The cluster mine holds the mine prefab, and Instantiate copies public
        // fields, so every cluster copy refers to this same prefab.
        GameObject mina = Enemic<ScriptEnemicMina>("mina", null, 1, 10);
        GameObject minaCluster = Enemic<ScriptEnemicClusterMina>("minaCluster", null, 2, 20);
        minaCluster.GetComponent<ScriptEnemicClusterMina>().mina = mina;
        GameObject boss = Boss(focEnemic);

        // Stats from the selection screen: nau1 Vida ++ Velocitat +++ Atac +, nau2 Vida +++
        // Velocitat + Atac ++ (two weaker shots), nau3 Vida + Velocitat + Atac +++ (a beam that
        // hits every frame).
        ScriptNauBasic nau1 = Nau<ScriptNauBasic>("nau1", bullet, 7, 10, 1);
        Fill(nau1.gameObject, "ParticulesMotorDreta").AddComponent<ParticleSystem>();
        Fill(nau1.gameObject, "ParticulesMotorEsquerra").AddComponent<ParticleSystem>();
        // Nau returns the script as ScriptNauBasic whatever T is, so nau2 holds a ScriptNauGran
        // under the base type.
        ScriptNauBasic nau2 = Nau<ScriptNauGran>("nau2", bullet, 4, 15, 0.75f);
        Fill(nau2.gameObject, "ParticulesMotorDreta").AddComponent<ParticleSystem>();
        Fill(nau2.gameObject, "ParticulesMotorEsquerra").AddComponent<ParticleSystem>();
        // No bullet prefab is given. At Frame's 0.02 s, a hit every frame comes to 50 hits a
        // second.
        ScriptNauBasic nau3 = Nau<ScriptNauLaser>("nau3", null, 4, 5, 0.1f);
        Fill(nau3.gameObject, "Particle System").AddComponent<ParticleSystem>();
        // The beam starts just ahead of the ship's own box.
        GameObject raig = Fill(nau3.gameObject, "Laser", 0.6f, 0);
        // Fill placed the beam at (-6, 0) + (0.6, 0) = (-5.4, 0). With the ship's box 1 wide and
        // centred at -6, that is 0.1 past its front edge.
        raig.AddComponent<LineRenderer>().startWidth = 0.1f;
        raig.GetComponent<LineRenderer>().endWidth = 0.1f;
        raig.AddComponent<laserScript>();
        Fill(raig, "Light").AddComponent<Light>();

        // Ddol calls DontDestroyOnLoad in Awake, so a copy of this prefab outlives scene loads,
        // and so does its "Musica" child, the music player.
        GameObject ddol = Prefab("__ddol");
        ddol.AddComponent<Ddol>();
        Fill(ddol, "Musica").AddComponent<DoubleAudioSource>();

        // Every prefab built above: 15 here, plus 3 power-ups and 6 enemy ships, 24 in all.
        GameObject[] prefabs = { impacte, explosio, bullet, laser, focEnemic, focFix, misil, roca, mina, minaCluster, boss, nau1.gameObject, nau2.gameObject, nau3.gameObject, ddol };
        foreach (GameObject prefab in prefabs.Concat(powerUps).Concat(enemyShip))
        {
            // Register switches the prefab on, marks it and its children as assets, and drops them
            // from the scene's object list, so none of them gets Start or Update. The path is, for
            // example, "Prefabs/nau1".
            Resources.Register("Prefabs/" + prefab.name, prefab);
        }

        // A builder runs at the end of the frame that loads its scene, after every unkept root
        // object is removed, so each load makes these objects anew.
        SceneManager.AddScene("Menu", () =>
        {
            new GameObject("UIManager").AddComponent<UIManagerMenu>();
        });
        SceneManager.AddScene("ConfigNau", () =>
        {
            new GameObject("ShipPreview").AddComponent<Image>();
            new GameObject("Descripcio").AddComponent<Text>();
            ScriptControladorSeleccioNau seleccio = new GameObject("ControladorSeleccio").AddComponent<ScriptControladorSeleccioNau>();
            seleccio.ships = new[] { "nau1", "nau2", "nau3" };
            // The UIManager reaches the selection controller through this field, not by lookup.
            new GameObject("UIManager").AddComponent<UIManagerSeleccioNau>().controlador = seleccio;
        });
        SceneManager.AddScene("Puntuacions", () =>
        {
            GameObject puntuacions = new GameObject("Puntuacions");
            puntuacions.AddComponent<Text>();
            puntuacions.AddComponent<ScriptMostraPuntuacions>();
            new GameObject("UIManager").AddComponent<UIManagerPuntuacions>();
        });
        SceneManager.AddScene("Pantalla1", () =>
        {
            GameObject fons = new GameObject("background");
            // With a one-unit sprite this is 200 by 10: as tall as the 10-unit view.
            fons.transform.localScale = new Vector3(200, 10, 1);
            fons.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/fons");
            fons.AddComponent<ControladorBackground>().scrollSpeed = 2;
            new GameObject("contadorPunts").AddComponent<Text>();
            new GameObject("BarraBackground").AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
            Etiqueta("GameOver", "UIDEAD", "GAME OVER");
            Etiqueta("NouRecord", "SCORE", "Nou rècord!");
            Etiqueta("Pausa", "onPause", "PAUSA");

            // As tall as the view, just past its right edge.
            GameObject spawn = new GameObject("spawn");
            // With scale 1 by 10, its box spans x 9.5 to 10.5 and y -5 to 5, while the view ends
            // at x 8.9.
            spawn.transform.position = new Vector3(10, 0, 0);
            spawn.transform.localScale = new Vector3(1, 10, 1);
            spawn.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/spawn");
            ScriptSpawn scriptSpawn = spawn.AddComponent<ScriptSpawn>();
            // These are the prefab objects captured from Prepara, the same ones on every load of
            // the scene.
            scriptSpawn.enemy = roca;
            scriptSpawn.enemyShip = enemyShip;
            scriptSpawn.powerUps = powerUps;
            scriptSpawn.mines = new[] { mina, minaCluster };
            scriptSpawn.bosses = new[] { boss };

            new GameObject("Controlador").AddComponent<ControladorJoc>();
            new GameObject("UIManager").AddComponent<UIManagerIngame>();
        });

        // This only marks Menu as pending. The frame below builds it at its end and then starts
        // its behaviours, leaving time at 0.02 s.
        SceneManager.LoadScene("Menu");
        Engine.Frame(Frame);
    }

    /// <summary>A prefab is built switched off, so that nothing wakes before it is registered.</summary>
    private static GameObject Prefab(string nom)
    {
        GameObject prefab = new GameObject(nom);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>A child placed at an offset from its parent.</summary>
    private static GameObject Fill(GameObject pare, string nom, float x = 0, float y = 0)
    {
        GameObject fill = new GameObject(nom);
        // The offset is added to the parent's current world position before the child is parented.
        fill.transform.position = pare.transform.position + new Vector3(x, y, 0);
        fill.transform.parent = pare.transform;
        return fill;
    }

    /// <summary>A body with a box of the given size and a sprite named after the object.</summary>
    private static GameObject Cos(GameObject objecte, float amplada, float alcada)
    {
        objecte.AddComponent<Rigidbody2D>();
        objecte.AddComponent<BoxCollider2D>().size = new Vector2(amplada, alcada);
        // The sprite path comes from the object's name, so the roca prefab gets "Sprites/roca".
        objecte.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + objecte.name);
        return objecte;
    }

    private static GameObject PowerUp<T>(string nom) where T : ScriptPowerUpBase, new()
    {
        GameObject powerUp = Cos(Prefab(nom), 0.6f, 0.6f);
        powerUp.AddComponent<T>();
        return powerUp;
    }

    private static GameObject Enemic<T>(string nom, GameObject bala, float vida, int punts) where T : ScriptEnemic, new()
    {
        GameObject enemic = Cos(Prefab(nom), 0.9f, 0.9f);
        enemic.AddComponent<Animator>();
        T script = enemic.AddComponent<T>();
        script.bullet = bala;
        script.vida = vida;
        script.valorPunts = punts;
        // sprite1 is the sprite that Cos loaded by name; sprite2 adds "on", as "Sprites/enemicon"
        // for "enemic".
        script.sprite1 = enemic.GetComponent<SpriteRenderer>().sprite;
        script.sprite2 = Resources.Load<Sprite>("Sprites/" + nom + "on");
        return enemic;
    }

    /// <summary>Two phases of two parts each, then the "Sprite" child last.</summary>
    private static GameObject Boss(GameObject bala)
    {
        // The root has a body but no collider: only the four parts have boxes.
        GameObject boss = Prefab("boss");
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<Animator>();
        BossBase script = boss.AddComponent<BossBase>();
        script.speed = -2;
        script.limit = 5;
        script.valorpunts = 1000;
        script.sprite1 = Resources.Load<Sprite>("Sprites/boss");
        script.sprite2 = Resources.Load<Sprite>("Sprites/bosson");
        for (int f = 1; f <= 2; f++)
        {
            // Names run Fase1 and Fase2, and below them Part10, Part11, Part20 and Part21.
            GameObject fase = Fill(boss, "Fase" + f);
            fase.AddComponent<BossFaseBase>();
            for (int p = 0; p < 2; p++)
            {
                // Phase f sits f units behind the root. Phase 1's parts are at (-1, 1.5) and (-1,
                // -1.5) from it, and phase 2's at (-2, 1.5) and (-2, -1.5).
                GameObject part = Fill(fase, "Part" + f + p, -f, p == 0 ? 1.5f : -1.5f);
                part.AddComponent<BoxCollider2D>();
                part.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/bossPart");
                part.AddComponent<Animator>();
                BossComponentBase component = part.AddComponent<BossComponentBase>();
                component.vida = 5;
                component.minFireTime = 1;
                component.maxFireTime = 3;
                component.bullet = bala;
                component.sprite1 = part.GetComponent<SpriteRenderer>().sprite;
                component.sprite2 = Resources.Load<Sprite>("Sprites/bossPartOn");
            }
        }
        GameObject sprite = Fill(boss, "Sprite");
        sprite.transform.localScale = new Vector3(3, 4, 1);
        // No sprite is set, so its bounds are a point at its position and the 3 by 4 scale does
        // not change them.
        sprite.AddComponent<SpriteRenderer>();
        return boss;
    }

    private static ScriptNauBasic Nau<T>(string nom, GameObject bala, float speed, int vida, float atac) where T : ScriptNauBasic, new()
    {
        GameObject nau = Prefab(nom);
        // Set before Cos and the Fill calls, so the shield, and any child added later, start at
        // the ship's position.
        nau.transform.position = new Vector3(-6, 0, 0);
        Cos(nau, 1, 0.8f);
        nau.AddComponent<Animator>();
        T script = nau.AddComponent<T>();
        script.bullet = bala;
        script.speed = speed;
        script.vida = vida;
        script.atac = atac;
        script.sprite1 = nau.GetComponent<SpriteRenderer>().sprite;
        script.sprite2 = Resources.Load<Sprite>("Sprites/" + nom + "on");
        Fill(nau, "Shield").AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/shield");
        return script;
    }

    private static void Etiqueta(string nom, string tag, string text)
    {
        GameObject objecte = new GameObject(nom) { tag = tag };
        objecte.AddComponent<Text>().text = text;
    }
}
