/*
 * Runs the game's rules as xUnit facts on top of Partida, whose constructor clears PlayerPrefs,
 * seeds Random and prepares the game before each test, and whose Dispose fails the test if
 * anything written to standard error mentions an exception. Each fact drives the scene through
 * text commands, places prefabs by hand, waits a number of seconds, and then checks the state of
 * the controller, the ship, the scene or PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the jobs rest on.</summary>
public class Regles : Partida
{
    [Fact]
    public void Selection_wraps_both_ways()
    {
        // One StartGame click only opens the ship selection, so PreviousShip from the first ship
        // must wrap to the last one, nau3, and NextShip from there must wrap back to nau1.
        Fes("click StartGame", "click PreviousShip");
        ScriptControladorSeleccioNau seleccio = Troba<ScriptControladorSeleccioNau>("ControladorSeleccio");
        Assert.Equal("nau3", seleccio.GetGameArguments()[0]);
        Fes("click NextShip");
        Assert.Equal("nau1", seleccio.GetGameArguments()[0]);
    }

    [Fact]
    public void A_level_each_1000_points_a_power_up_each_new_level_and_a_boss_each_fifth()
    {
        Juga();
        SenseSpawn();
        // With 999 points the level stays at 0. Adding 1 and then 2999 gives 3999, level 3, with
        // two power-ups expected in the scene and no boss yet. Adding 1001 reaches 5000, level 5,
        // which should bring exactly one boss.
        Controlador.AfegirPunts(999);
        Assert.Equal(0, Controlador.GetLevel());
        Assert.Empty(Object.FindObjectsOfType<ScriptPowerUpBase>());
        Controlador.AfegirPunts(1);
        Controlador.AfegirPunts(2999);
        Assert.Equal(3, Controlador.GetLevel());
        Assert.Equal(2, Object.FindObjectsOfType<ScriptPowerUpBase>().Length);
        Assert.Empty(Object.FindObjectsOfType<BossBase>());
        Controlador.AfegirPunts(1001);
        Assert.Equal(5, Controlador.GetLevel());
        Assert.Single(Object.FindObjectsOfType<BossBase>());
    }

    [Fact]
    public void Health_stops_at_the_start_a_shield_takes_one_hit_and_the_bar_follows_health()
    {
        Juga();
        SenseSpawn();
        // The enemy shot deals 3 damage, leaving 7 health and a 140-wide bar, which is 20 per
        // point. One energy makes 8 and 160. Energy taken at the cap of 10 is expected to turn
        // into 100 points, and so is a second shield.
        Posa("focEnemic", -3, 0).GetComponent<ScriptFocEnemic>().attack = 3;
        Espera(1);
        Assert.Equal(140, Troba<RectTransform>("BarraBackground").sizeDelta.x);
        Nau.AddEnergy();
        Assert.Equal(8, Nau.vida);
        Assert.Equal(160, Troba<RectTransform>("BarraBackground").sizeDelta.x);
        Nau.AddEnergy();
        Nau.AddEnergy();
        Nau.AddEnergy();
        Assert.Equal(10, Nau.vida);
        Assert.Equal(100, Controlador.puntuacio);

        Nau.AddShield();
        Nau.AddShield();
        Assert.Equal(200, Controlador.puntuacio);
        // The shield absorbs the rock, so health stays at 10 and the Shield child is switched off.
        Posa("roca", -6, 0);
        Espera(0.1f);
        Assert.Equal(10, Nau.vida);
        Assert.False(Nau.shield);
        Assert.False(Nau.transform.Find("Shield").gameObject.activeSelf);
    }

    [Fact]
    public void Boss_phase_ends_with_its_last_part_and_idle_parts_take_no_damage()
    {
        Juga();
        // High health keeps the ship alive through the fight, and 5000 points brings on the level
        // 5 boss.
        Nau.vida = 100000;
        Controlador.AfegirPunts(5000);
        Transform boss = Tots("boss(Clone)").Single().transform;
        Transform fase1 = boss.Find("Fase1");
        Transform fase2 = boss.Find("Fase2");
        Espera(7.5f);
        Dispara(fase2.GetChild(0).gameObject, 1);
        Assert.Equal(5, fase2.GetChild(0).GetComponent<BossComponentBase>().vida);

        Dispara(fase1.GetChild(0).gameObject, 5);
        Espera(1.5f);
        Assert.Equal(1, fase1.childCount);
        // Phase 2 parts stay on layer 2 until the last phase 1 part is gone, and only then move to
        // layer 0.
        Assert.Equal(2, fase2.GetChild(0).gameObject.layer);
        Dispara(fase1.GetChild(0).gameObject, 5);
        Espera(1.1f);
        Assert.Equal(0, fase2.GetChild(0).gameObject.layer);
        Dispara(fase2.GetChild(0).gameObject, 5);
        Espera(1.5f);
        Assert.NotEmpty(Tots("boss(Clone)"));
    }

    [Fact]
    public void An_exploded_mine_still_hurts_the_ship()
    {
        Juga();
        SenseSpawn();
        GameObject mina = Posa("mina", -4.5f, 0);
        // With speed 0 the mine stays in place. Right after its sprite clears, health is still 10,
        // and 0.1 seconds later it should be down by 100.
        mina.GetComponent<ScriptEnemic>().speed = 0;
        EsperaFins(() => mina.GetComponent<SpriteRenderer>().sprite == null, 10);
        Assert.Equal(10, Nau.vida);
        Espera(0.1f);
        Assert.Equal(-90, Nau.vida);
    }

    [Fact]
    public void Pause_key_is_ignored_after_game_over()
    {
        Juga();
        SenseSpawn();
        Mor();
        // After game over the time scale stays at 0 and no Pausa object appears.
        Fes("key P");
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("Pausa"));
    }

    [Fact]
    public void High_score_slots_keep_the_best_five_in_order()
    {
        int[] inicials = { 1000, 800, 600, 400, 200 };
        string[] claus = { "HighScore", "HighScore2", "HighScore3", "HighScore4", "HighScore5" };
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt(claus[i], inicials[i]);
        }
        Juga();
        SenseSpawn();
        // 700 points take the third slot and push 200 out. Because 700 is not the best score,
        // NouRecord stays hidden.
        Controlador.AfegirPunts(700);
        Mor();
        Assert.Equal(new[] { 1000, 800, 700, 600, 400 }, claus.Select(PlayerPrefs.GetInt));
        Assert.Null(GameObject.Find("NouRecord"));

        Fes("click RestartGame");
        SenseSpawn();
        Controlador.AfegirPunts(1200);
        Mor();
        Assert.Equal(new[] { 1200, 1000, 800, 700, 600 }, claus.Select(PlayerPrefs.GetInt));
        Assert.NotNull(GameObject.Find("NouRecord"));
    }

    [Fact]
    public void Nau2_fires_two_shots_that_carry_its_attack_and_bullet_scale()
    {
        // Juga(1) picks the second ship, and the attack power-up is collected before firing.
        Juga(1);
        SenseSpawn();
        Posa("powerUpAtac", -6, 0);
        Espera(0.1f);
        Fes("fire down");
        Espera(0.1f);
        GameObject[] bales = Tots("bullet(Clone)");
        Assert.Equal(2, bales.Length);
        Assert.All(bales, b => Assert.Equal(1, b.GetComponent<ScriptFocNau>().GetAttack()));
        Assert.All(bales, b => Assert.Equal(1.03f, b.transform.localScale.x, 0.001f));
    }
}
