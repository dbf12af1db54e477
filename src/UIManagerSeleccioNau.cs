/*
 * Ship-selection buttons: each plays a click, then steps the selector to the next or previous
 * ship, returns to the menu, or starts the game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManagerSeleccioNau : MonoBehaviour {
    public ScriptControladorSeleccioNau controlador;

   

    public void StartGame()
    {
        playButtonSound();

        GameObject dDolGame = GameObject.Find("__ddol");

        Ddol dDolScript = dDolGame.GetComponent<Ddol>();

        // The selector's arguments are stored on the Ddol component of "__ddol" before "Pantalla1"
        // loads.
        System.Collections.ArrayList arguments = controlador.GetGameArguments();

        dDolScript.SetArguments(arguments);

        SceneManager.LoadScene("Pantalla1");
    }
    public void BackToMenu()
    {
        playButtonSound();
        SceneManager.LoadScene("Menu");
    }

    public void NextShip()
    {
        playButtonSound();
        controlador.NextShip();
    }

    public void PreviousShip()
    {
        playButtonSound();
        controlador.PreviousShip();
    }
    void playButtonSound()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/clickmenu"), transform.position);
    }
}
