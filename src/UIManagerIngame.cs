/*
 * Handles pause and navigation during play. Start resets the time scale, collects and hides the
 * objects tagged "onPause", finds the controller and crossfades the audio on "__ddol" to the level
 * song. Update toggles pause on Escape or P unless the controller reports game over, and
 * pauseControl does the same toggle for UI buttons without that check. Pause exists only as
 * Time.timeScale being 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManagerIngame : MonoBehaviour {
    private GameObject[] pauseObjects;
    private ControladorJoc controlador;

    // Use this for initialization
    void Start()
    {
        GameObject objCont = GameObject.Find("Controlador");

        // Time.timeScale persists across scene loads, so a restart or exit made while paused would
        // otherwise start the scene frozen.
        Time.timeScale = 1;
       
        // FindGameObjectsWithTag finds only active objects, so the pause objects must start
        // active; hidePaused then hides them.
        pauseObjects = GameObject.FindGameObjectsWithTag("onPause");

        hidePaused();
        controlador = objCont.GetComponent<ControladorJoc>();

        DoubleAudioSource dualSource = GameObject.Find("__ddol").transform.GetChild(0).gameObject.GetComponent<DoubleAudioSource>();
        AudioClip song = Resources.Load<AudioClip>("Audio/Songs/Kim Lightyear - The Others");
        dualSource.CrossFade(song, 0.5f, 0.1f, 0f);


    }

    public void ExitGame()
    {

        playButtonSound();
        SceneManager.LoadScene("Menu");
    }

    public void RestartGame()
    {

        playButtonSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
        {
            if (!controlador.IsGameOver())
            {
                playButtonSound();
                if (Time.timeScale == 1)
                {
                    Time.timeScale = 0;
                    showPaused();
                }
                else if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                    hidePaused();
                }
            }
        }
    }

    public void pauseControl()
    {
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            showPaused();
        }
        else if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            hidePaused();
        }
    }

    public void showPaused()
    {
        foreach (GameObject g in pauseObjects)
        {
            g.SetActive(true);
        }
    }

    public void hidePaused()
    {
        foreach (GameObject g in pauseObjects)
        {
            g.SetActive(false);
        }
    }

    void playButtonSound()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/clickmenu"), transform.position);
    }

}
