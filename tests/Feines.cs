/*
 * Tests drive the game through the base class's helpers. Each one gets into a scene by clicking
 * through the menu or by calling Juga, and gives input as text commands such as "click StartGame",
 * "axis Horizontal -1" or "fire down". It puts objects in with Posa and lets time run with Espera
 * or EsperaFins. It then checks scene names, UI text, clones counted by name, positions, health,
 * score, stored scores and the string Musica returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each of the game's jobs, from the example's start.</summary>
public class Feines : Partida
{
    [Fact]
    public void Menu_makes_the_music_object_once_and_leads_to_every_screen()
    {
        Espera(0.2f);
        Assert.Equal("through space 0.5", Musica());
        Fes("click ViewScores", "click TornarMenu", "click StartGame");
        Assert.Equal("ConfigNau", Escena);
        Fes("click BackToMenu");
        Assert.Equal("Menu", Escena);
        // The menu scene has been entered twice by now, yet exactly one Ddol may exist.
        Assert.Single(Object.FindObjectsOfType<Ddol>());

        bool sortit = false;
        Action sortida = () => sortit = true;
        // Application.quitting is static, so the handler is detached right after the click; left
        // attached, it would also run in later tests.
        Application.quitting += sortida;
        Fes("click ExitGame");
        Application.quitting -= sortida;
        Assert.True(sortit);
    }

    [Fact]
    public void Selection_shows_each_ship_and_carries_the_chosen_one_into_the_game()
    {
        // One NextShip click shows the second ship, described with "Vida +++"; a second reaches
        // the third, whose preview is NAU3on and whose script is ScriptNauLaser.
        Fes("click StartGame", "click NextShip");
        Assert.Contains("Vida +++", Troba<Text>("Descripcio").text);
        Fes("click NextShip");
        Assert.Equal("NAU3on", Troba<Image>("ShipPreview").sprite.name);
        Fes("click StartGame");
        Assert.Equal("Pantalla1", Escena);
        Assert.IsType<ScriptNauLaser>(Nau);
    }

    [Fact]
    public void Scores_screen_lists_the_five_stored_scores()
    {
        // Rank 1's key has no digit and rank 4's ends in 4; ranks never stored show 0 in the list.
        PlayerPrefs.SetInt("HighScore", 500);
        PlayerPrefs.SetInt("HighScore4", 200);
        Fes("click ViewScores");
        Assert.Equal("1 - 500\n2 - 0\n3 - 0\n4 - 200\n5 - 0", Troba<Text>("Puntuacions").text);
        Espera(0.2f);
        Assert.Equal("enchanted tiki 86 0.5", Musica());
        Fes("click TornarMenu");
        Assert.Equal("Menu", Escena);
    }

    [Fact]
    public void Game_starts_with_the_chosen_ship_score_and_hidden_panels()
    {
        Juga();
        Assert.IsType<ScriptNauBasic>(Nau);
        Assert.Equal("Puntuacio: 0", Troba<Text>("contadorPunts").text);
        // GameObject.Find searches active objects only, so null here means the panel is switched
        // off.
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Null(GameObject.Find("NouRecord"));
        Assert.Null(GameObject.Find("Pausa"));
        Espera(0.2f);
        Assert.Equal("Kim Lightyear - The Others 0.5", Musica());
    }

    [Fact]
    public void Ship_moves_inside_the_limits()
    {
        Juga();
        // After a second pushing left and up, the ship must sit at the limits, up to 7 * Joc.Frame
        // past them; 2.6 s the other way then carries it across the 16.8-unit width to the
        // opposite corner.
        Fes("axis Horizontal -1", "axis Vertical 1");
        Espera(1);
        Assert.InRange(Nau.transform.position.x, -8.4f - 7 * Joc.Frame, -8.4f);
        Assert.InRange(Nau.transform.position.y, 4.4f, 4.4f + 7 * Joc.Frame);
        Fes("axis Horizontal 1", "axis Vertical -1");
        Espera(2.6f);
        Assert.InRange(Nau.transform.position.x, 8.4f, 8.4f + 7 * Joc.Frame);
        Assert.InRange(Nau.transform.position.y, -4.4f - 7 * Joc.Frame, -4.4f);
    }

    [Fact]
    public void Nau1_fires_one_shot_a_press()
    {
        Juga();
        // Holding fire for 0.5 s gives one bullet; only the release and a new press add a second.
        Fes("fire down");
        Espera(0.5f);
        Fes("fire up", "fire down");
        Espera(0.1f);
        Assert.Equal(2, Tots("bullet(Clone)").Length);
        Assert.All(Tots("bullet(Clone)"), b => Assert.Equal(1, b.GetComponent<ScriptFocNau>().GetAttack()));
    }

    [Fact]
    public void Nau3_beam_burns_what_it_hits_while_fire_is_held()
    {
        Juga(2);
        SenseSpawn();
        GameObject enemic = Posa("enemic", 0, 0);
        Fes("fire down");
        Espera(0.1f);
        Assert.True(Nau.transform.Find("Laser").GetComponent<LineRenderer>().enabled);
        // A score of 20 marks the enemy's death, the same amount one basic enemy gives in the
        // score test.
        EsperaFins(() => Controlador.puntuacio == 20, 1);
        Assert.Empty(Tots("enemic(Clone)"));
        Fes("fire up");
        Espera(0.1f);
        Assert.False(Nau.transform.Find("Laser").GetComponent<LineRenderer>().enabled);
    }

    /// <summary>
    /// Each case names the enemy prefab, its projectile's clone name and the shots in one volley;
    /// the count is taken as soon as the first shot appears, so the whole volley must come at once.
    /// </summary>
    [Theory]
    [InlineData("enemic", "focEnemic(Clone)", 1)]
    [InlineData("enemic4Disparos", "focEnemicFix(Clone)", 4)]
    [InlineData("enemic8Disparos", "focEnemicFix(Clone)", 8)]
    [InlineData("enemicMisil", "misil(Clone)", 1)]
    public void Enemies_fire_their_volleys(string enemic, string tret, int trets)
    {
        Juga();
        SenseSpawn();
        Posa(enemic, 7, 3);
        EsperaFins(() => Tots(tret).Length > 0, 3);
        Assert.Equal(trets, Tots(tret).Length);
    }

    [Fact]
    public void Enemies_move_die_to_shots_and_ram_the_ship()
    {
        Juga();
        SenseSpawn();
        GameObject movil = Posa("enemicMovil", 4, 4);
        GameObject sniper = Posa("enemicSniper", 8, -3);
        GameObject fort = Posa("enemic4Disparos", 6, 4);
        Espera(1);
        Assert.True(movil.transform.position.x < 2 && movil.transform.position.y < 3);
        Assert.InRange(sniper.transform.position.y, -1.5f, 0);

        // Two shots of 1 kill enemic4Disparos: the first leaves vida 1 and gives no points, and
        // the kill alone gives 40.
        Dispara(fort, 1);
        Assert.Equal(1, fort.GetComponent<ScriptEnemic>().vida);
        Assert.Equal(0, Controlador.puntuacio);
        Dispara(fort, 1);
        Assert.Equal(40, Controlador.puntuacio);
        Assert.Empty(Tots("enemic4Disparos(Clone)"));

        // The ship starts at x -6, as the pause test shows, so this enemy touches it at once; -90
        // is a loss of 100 from the 10 that the shot test implies (8 left after a hit of 2).
        Posa("enemic", -6, 0);
        Espera(0.1f);
        Assert.Equal(-90, Nau.vida);
    }

    [Fact]
    public void Mines_explode_in_time_and_a_cluster_mine_bursts_into_four()
    {
        Juga();
        SenseSpawn();
        Nau.vida = 100000;
        GameObject mina = Posa("mina", 3, 3);
        mina.GetComponent<ScriptEnemic>().speed = 0;
        GameObject cluster = Posa("minaCluster", 3, -3);
        cluster.GetComponent<ScriptEnemic>().speed = 0;
        // An exploded mine loses its sprite and its collider widens to 2; the cluster's four mines
        // are counted apart from the first one.
        EsperaFins(() => mina.GetComponent<SpriteRenderer>().sprite == null, 10);
        Assert.Equal(2, mina.GetComponent<BoxCollider2D>().size.x);
        Assert.Equal(4, Tots("mina(Clone)").Length - 1);
        Espera(1.6f);
        Assert.DoesNotContain(mina, Tots("mina(Clone)"));
        Assert.Empty(Tots("minaCluster(Clone)"));

        // One that meets the ship explodes then, and not again when its time comes.
        EsperaFins(() => Tots("mina(Clone)").Length == 0, 12);
        // All of the cluster's times are pinned to 1; four mines afterwards, not eight, shows it
        // burst only once.
        cluster = Posa("minaCluster", 3, 3);
        ScriptEnemicClusterMina script = cluster.GetComponent<ScriptEnemicClusterMina>();
        script.speed = 0;
        script.minFireTime = script.maxFireTime = 1;
        script.SetExplosionTimes(1, 1);
        Espera(1.5f);
        cluster.transform.position = Nau.transform.position;
        Espera(0.8f);
        Assert.Equal(4, Tots("mina(Clone)").Length);
    }

    [Fact]
    public void Enemy_shots_hit_the_ship_die_to_its_shots_and_missiles_fly_left()
    {
        Juga();
        SenseSpawn();
        GameObject tret = Posa("focEnemic", 0, 2);
        tret.GetComponent<ScriptFocEnemic>().attack = 2;
        Espera(1);
        Assert.Equal(8, Nau.vida);

        GameObject aturat = Posa("focEnemic", 0, 2);
        aturat.GetComponent<ScriptFocEnemic>().vida = 1;
        // With vida 1, a single ship shot of 1 removes the enemy shot.
        Dispara(aturat, 1);
        Assert.Empty(Tots("focEnemic(Clone)"));

        // Six missiles are placed because the check needs at least one still at y 0 and one that
        // has left it, while all must pass left of x 6 within 0.5 s.
        GameObject[] misils = Enumerable.Range(0, 6).Select(i => Posa("misil", 8, 0)).ToArray();
        Espera(0.5f);
        Assert.All(misils, m => Assert.True(m.transform.position.x < 6));
        Assert.Contains(misils, m => m.transform.position.y == 0);
        Assert.Contains(misils, m => m.transform.position.y != 0);
    }

    [Fact]
    public void Rocks_drift_and_spin_break_under_fire_and_hurt_the_ship()
    {
        Juga();
        SenseSpawn();
        GameObject roca = Posa("roca", 5, 3);
        Espera(0.5f);
        // From x 5 to about 2.5 in 0.5 s is a drift of about 5 units a second to the left.
        Assert.InRange(roca.transform.position.x, 2.45f, 2.55f);
        Assert.NotEqual(0, roca.GetComponent<Rigidbody2D>().angularVelocity);

        // Each pass shoots the rock, which must vanish, then places a new one; the sum reaches 2
        // only once a power-up exists beside the fresh rock, and 1000 passes cap the loop.
        for (int i = 0; i < 1000 && Tots("roca(Clone)").Length + Object.FindObjectsOfType<ScriptPowerUpBase>().Length < 2; i++)
        {
            Dispara(roca, 1);
            Assert.Empty(Tots("roca(Clone)"));
            roca = Posa("roca", 5, 3);
        }
        Assert.Single(Object.FindObjectsOfType<ScriptPowerUpBase>());

        Posa("roca", -6, 0);
        Espera(0.1f);
        Assert.Equal(-90, Nau.vida);
    }

    [Fact]
    public void Power_ups_give_attack_health_or_points_and_a_shield()
    {
        Juga();
        SenseSpawn();
        Posa("powerUpAtac", -6, 0);
        Espera(0.1f);
        Assert.Equal(1.5f, Nau.atac);
        Posa("powerUpVida", -6, 0);
        Espera(0.1f);
        // The undamaged ship is expected to get 100 points from the health power-up.
        Assert.Equal(100, Controlador.puntuacio);
        Posa("powerUpShield", -6, 0);
        Espera(0.1f);
        Assert.True(Nau.shield);
        Assert.True(Nau.transform.Find("Shield").gameObject.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<ScriptPowerUpBase>());
    }

    [Fact]
    public void Score_brings_levels_power_ups_and_a_boss()
    {
        Juga();
        SenseSpawn();
        // 990 points plus one kill of 20 give 1010, which must bring level 1 and exactly one
        // power-up.
        Controlador.AfegirPunts(990);
        Dispara(Posa("enemic", 5, 0), 1);
        Assert.Equal("Puntuacio: 1010", Troba<Text>("contadorPunts").text);
        Assert.Equal(1, Controlador.GetLevel());
        Assert.Single(Object.FindObjectsOfType<ScriptPowerUpBase>());

        // At 5010 points exactly one boss appears, and 4 s later its music plays.
        Controlador.AfegirPunts(4000);
        Assert.Single(Object.FindObjectsOfType<BossBase>());
        Espera(4);
        Assert.Equal("Clearside - Assimilator 0.5", Musica());
    }

    [Fact]
    public void Spawner_sends_rocks_ships_by_level_and_mines()
    {
        Juga();
        Nau.vida = 100000;
        HashSet<ScriptEnemic> vistos = new HashSet<ScriptEnemic>();
        // veu adds every living enemy to the set and tells whether it now holds at least the given
        // number, so veu(0) is always true and only records.
        Func<int, bool> veu = quants =>
        {
            vistos.UnionWith(Object.FindObjectsOfType<ScriptEnemic>());
            return vistos.Count >= quants;
        };
        EsperaFins(() => veu(0) && vistos.Any(e => e is ScriptEnemicMina) && Tots("roca(Clone)").Length > 0, 40);
        Assert.All(vistos, e => Assert.Contains(e.gameObject.name, new[] { "enemic(Clone)", "mina(Clone)" }));

        // With the set emptied, 11000 points must bring six different enemies within 4, and then
        // eight distinct enemy names.
        Controlador.AfegirPunts(11000);
        vistos.Clear();
        EsperaFins(() => veu(6), 4);
        EsperaFins(() => veu(0) && vistos.Select(e => e.gameObject.name).Distinct().Count() == 8, 60);
    }

    [Fact]
    public void Boss_enters_fights_in_phases_and_dies()
    {
        Juga();
        Nau.vida = 100000;
        Controlador.AfegirPunts(5000);
        GameObject boss = Tots("boss(Clone)").Single();
        // After 6.5 s the boss must have stopped between x 4.9 and 5; its phase parts are then
        // shot a second apart until it is gone.
        Espera(6.5f);
        Assert.InRange(boss.transform.position.x, 4.9f, 5);
        foreach (string fase in new[] { "Fase1", "Fase2" })
        {
            Espera(1);
            foreach (Transform part in boss.transform.Find(fase))
            {
                Dispara(part.gameObject, 5);
            }
        }
        Assert.Empty(Tots("boss(Clone)"));
        Espera(4);
        Assert.Equal("Kim Lightyear - The Others 0.5", Musica());
        Assert.NotEmpty(Tots("roca(Clone)"));
    }

    [Fact]
    public void Damage_shrinks_the_bar_and_death_ends_the_game()
    {
        Juga();
        SenseSpawn();
        Controlador.AfegirPunts(300);
        Posa("roca", -6, 0);
        Espera(0.1f);
        // One ram at 300 points gives the bar a width of -1800, hides the ship and makes one
        // explosion while time still runs.
        Assert.Equal(-1800, Troba<RectTransform>("BarraBackground").sizeDelta.x);
        Assert.False(Nau.spriteRenderer.enabled);
        Assert.Single(Tots("Explosion05(Clone)"));
        Assert.Equal("", Musica());
        Assert.Equal(1, Time.timeScale);
        // A second ram changes neither the bar nor the explosion count; a second later time stops,
        // and 300 is stored as the top score.
        Posa("roca", -6, 0);
        Espera(1);
        Assert.Equal(-1800, Troba<RectTransform>("BarraBackground").sizeDelta.x);
        Assert.Single(Tots("Explosion05(Clone)"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(300, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore2"));
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.NotNull(GameObject.Find("NouRecord"));
    }

    [Fact]
    public void Pause_stops_time_and_the_game_restarts_or_exits()
    {
        Juga();
        Fes("key P");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("Pausa"));
        Fes("axis Horizontal 1");
        // With time stopped, the held axis leaves the ship at its starting x of -6.
        Espera(1);
        Assert.Equal(-6, Nau.transform.position.x);
        Fes("key Escape", "axis Horizontal 0");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Pausa"));
        Fes("click pauseControl");
        Assert.NotNull(GameObject.Find("Pausa"));
        Fes("click RestartGame");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Pausa"));
        Assert.IsType<ScriptNauBasic>(Nau);
        Fes("click ExitGame");
        Assert.Equal("Menu", Escena);
    }

    [Fact]
    public void Background_scrolls_wraps_and_slows_down()
    {
        Juga();
        SenseSpawn();
        Transform fons = GameObject.Find("background").transform;
        ControladorBackground scroll = fons.GetComponent<ControladorBackground>();
        // At about 2 units a second, 47 s carries the background to about -94, and within the next
        // second it wraps back to between -1 and 0.
        Espera(47);
        Assert.InRange(fons.position.x, -95.7f, -94);
        Espera(1);
        Assert.InRange(fons.position.x, -1, 0);

        scroll.SlowScroll();
        // Each one-second measure comes after a wait that leaves time for the speed to change: 0.6
        // to 0.7 units a second when slowed, about 2 once normal.
        Espera(3);
        float x = fons.position.x;
        Espera(1);
        Assert.InRange(x - fons.position.x, 0.6f, 0.7f);
        scroll.NormalScroll();
        Espera(2);
        x = fons.position.x;
        Espera(1);
        Assert.InRange(x - fons.position.x, 1.95f, 2.05f);
    }
}
