/*
 * Reads commands from standard input and writes each reply to standard output until input ends or
 * Application.Quit raises quitting. Executa turns a line into input state or into frames of
 * Joc.Frame seconds. Buttons are the public methods of the scene's first UIManager behaviour,
 * found by reflection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The player's part of the host: keyboard and mouse as typed commands, one a line, and the screen
/// as printed text.
/// </summary>
public static class Program
{
    private const string Ordres =
        "Ordres:\n" +
        "  click NAME                  prem el botó NAME de l'escena\n" +
        "  axis Horizontal|Vertical V  mou la palanca (-1 a 1)\n" +
        "  fire down|up                prem o deixa anar Fire1\n" +
        "  key Escape|P                prem una tecla\n" +
        "  wait SECONDS                deixa passar el temps\n" +
        "  show                        mostra la pantalla\n";

    public static void Main()
    {
        bool sortir = false;
        Application.quitting += () => sortir = true;
        Joc.Prepara();
        string linia;
        while (!sortir && (linia = Console.ReadLine()) != null)
        {
            Console.Write(Executa(linia));
        }
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string Executa(string linia)
    {
        // Runs of spaces count as one separator. An empty line gives no parts, so ordre is null
        // and the help text comes back. valor is set only for exactly two words.
        string[] parts = linia.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string ordre = parts.FirstOrDefault();
        string valor = parts.Length == 2 ? parts[1] : null;
        MonoBehaviour manager = ordre == "click" ? Manager() : null;
        // Only a public, parameterless method declared on the manager's own class matches. An
        // unknown name leaves boto null, and the click falls through to the help text.
        MethodInfo boto = manager?.GetType().GetMethod(valor ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        if (boto != null)
        {
            boto.Invoke(manager, null);
            Engine.Frame(Joc.Frame);
        }
        else if (ordre == "axis" && parts.Length == 3 && (parts[1] == "Horizontal" || parts[1] == "Vertical")
            && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float eix))
        {
            // Clamped, so "axis Horizontal 2" sets 1. No frame runs, and the value stays until it
            // is set again.
            Input.SetAxis(parts[1], Math.Clamp(eix, -1, 1));
        }
        else if (ordre == "fire" && (valor == "down" || valor == "up"))
        {
            // Down marks Fire1 as pressed only if it was not already held, and the end of the next
            // frame clears that mark, so GetButtonDown is true for one frame.
            Input.SetButton("Fire1", valor == "down");
        }
        else if (ordre == "key" && (valor == "Escape" || valor == "P"))
        {
            Input.PressKey(Enum.Parse<KeyCode>(valor));
            // Only this frame sees the key: Input.EndFrame clears it at the frame's end.
            Engine.Frame(Joc.Frame);
        }
        else if (ordre == "wait" && float.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out float segons) && segons >= 0)
        {
            // Rounded to whole frames: "wait 1" runs 50 frames, while "wait 0.01" gives 0.5, which
            // rounds to even, 0, and runs none.
            for (int i = 0; i < Math.Round(segons / Joc.Frame); i++)
            {
                Engine.Frame(Joc.Frame);
            }
        }
        else if (ordre == "show" && parts.Length == 1)
        {
            return Pantalla();
        }
        else
        {
            return Ordres;
        }
        return "";
    }

    /// <summary>The scene's UIManager… behaviour, whose public methods are its buttons.</summary>
    private static MonoBehaviour Manager()
    {
        // Found by the class name's prefix, not the object's name. With no such behaviour, clicks
        // get the help text and show prints no buttons.
        return Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name.StartsWith("UIManager"));
    }

    /// <summary>
    /// The scene, each object seen with its position, the texts, images, bars, the sounds playing
    /// and the buttons.
    /// </summary>
    public static string Pantalla()
    {
        StringBuilder pantalla = new StringBuilder("Escena: " + SceneManager.GetActiveScene().name + "\n");
        // Only frames set isVisible, so a renderer is listed once a frame has found it overlapping
        // the view.
        foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>().Where(r => r.enabled && r.isVisible))
        {
            pantalla.AppendLine("  " + renderer.gameObject.name + " " + renderer.transform.position);
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            pantalla.AppendLine("  Text " + text.gameObject.name + ": " + text.text.Replace("\n", " | "));
        }
        foreach (Image image in Object.FindObjectsOfType<Image>())
        {
            pantalla.AppendLine("  Imatge " + image.gameObject.name + ": " + image.sprite?.name);
        }
        foreach (RectTransform rect in Object.FindObjectsOfType<RectTransform>())
        {
            pantalla.AppendLine("  Barra " + rect.gameObject.name + ": " + rect.sizeDelta);
        }
        foreach (AudioSource font in Object.FindObjectsOfType<AudioSource>().Where(f => f.isPlaying))
        {
            pantalla.AppendLine("  So: " + font.clip.name + " " + font.volume.ToString("F2", CultureInfo.InvariantCulture));
        }
        MonoBehaviour manager = Manager();
        if (manager != null)
        {
            // The same set that click searches, except that click also needs the method to take no
            // parameters.
            pantalla.AppendLine("  Botons: " + string.Join(" ", manager.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(m => m.Name)));
        }
        return pantalla.ToString();
    }
}
