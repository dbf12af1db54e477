using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's Menu scene and plays with the example's commands. No
/// script may throw on the way.
/// </summary>
public abstract class Partida : IDisposable
{
    private readonly StringWriter errors = new StringWriter();

    protected Partida()
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(12);
        Console.SetError(this.errors);
        Joc.Prepara();
    }

    public void Dispose()
    {
        Assert.False(this.errors.ToString().Contains("Exception"), this.errors.ToString());
    }

    protected static string Escena => SceneManager.GetActiveScene().name;
    protected static ScriptNauBasic Nau => Troba<ScriptNauBasic>("spaceship");
    protected static ControladorJoc Controlador => Troba<ControladorJoc>("Controlador");

    protected static void Fes(params string[] ordres)
    {
        foreach (string ordre in ordres)
        {
            Program.Executa(ordre);
        }
    }

    protected static void Espera(float segons)
    {
        Fes("wait " + segons.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Frame by frame until the condition holds, for at most the given time.</summary>
    protected static void EsperaFins(Func<bool> condicio, float segons)
    {
        for (float t = 0; t < segons && !condicio(); t += Joc.Frame)
        {
            Espera(Joc.Frame);
        }
        Assert.True(condicio());
    }

    /// <summary>The game started with the selection's first ship moved on by so many.</summary>
    protected static void Juga(int seguents = 0)
    {
        Fes("click StartGame");
        for (int i = 0; i < seguents; i++)
        {
            Fes("click NextShip");
        }
        Fes("click StartGame");
    }

    /// <summary>Holds the spawner back, so that only what a test places comes on.</summary>
    protected static void SenseSpawn()
    {
        Object.Destroy(GameObject.Find("spawn"));
        Espera(Joc.Frame);
    }

    protected static T Troba<T>(string nom)
    {
        return GameObject.Find(nom).GetComponent<T>();
    }

    protected static GameObject Posa(string prefab, float x, float y)
    {
        return Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab), new Vector3(x, y, 0), Quaternion.identity);
    }

    protected static GameObject[] Tots(string nom)
    {
        return GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == nom).ToArray();
    }

    /// <summary>Shots of the player's placed on each target, one a frame.</summary>
    protected static void Dispara(GameObject objectiu, int trets)
    {
        for (int i = 0; i < trets; i++)
        {
            Posa("bullet", objectiu.transform.position.x, objectiu.transform.position.y);
            Espera(Joc.Frame);
        }
    }

    /// <summary>A rock on the ship ends the game a second later.</summary>
    protected static void Mor()
    {
        Posa("roca", Nau.transform.position.x, Nau.transform.position.y);
        Espera(1.2f);
    }

    protected static string Musica()
    {
        return string.Join(",", Object.FindObjectsOfType<AudioSource>()
            .Where(s => s.gameObject.name == "Musica" && s.isPlaying).Select(s => s.clip.name + " " + s.volume));
    }
}
