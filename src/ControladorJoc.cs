/*
 * Runs the play session. On start it spawns the chosen ship, finds the spawner, the background and
 * the crossfading audio, and hides the end screens. AfegirPunts keeps score and level, spawning a
 * powerup on each level rise and a boss every fifth level; the boss start and end switch the music
 * and the background speed. GameOver freezes time, stores the score in a five-entry PlayerPrefs
 * table and shows the game-over objects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ControladorJoc : MonoBehaviour
{
    public int puntuacio;
    public int level;
    private Text texte;

    private DoubleAudioSource xfadeAudio;
    private GameObject[] gameOverObjects;
    private GameObject[] highScoreObjects;
    private ScriptSpawn spawn;
    private ControladorBackground backgroundController;

    private AudioClip bossSong;
    private AudioClip normalSong;

    public bool isGameOver;

    void Start()
    {

        Ddol ddol = GameObject.Find("__ddol").GetComponent<Ddol>();
        this.spawn = GameObject.Find("spawn").GetComponent<ScriptSpawn>();
        this.xfadeAudio = GameObject.Find("__ddol").transform.GetChild(0).gameObject.GetComponent<DoubleAudioSource>();
        this.backgroundController = GameObject.Find("background").GetComponent<ControladorBackground>();

        GameObject caixa = GameObject.Find("contadorPunts");

        this.normalSong = Resources.Load<AudioClip>("Audio/Songs/Kim Lightyear - The Others");
        this.bossSong = Resources.Load<AudioClip>("Audio/Songs/Clearside - Assimilator");

        ArrayList arguments = ddol.GetArguments();

        // The first argument is taken as a prefab name under Prefabs. The ship is renamed
        // spaceship because enemies and boss parts look it up by that name.
        string shipPath = "Prefabs/" + arguments[0];
        GameObject ship = Instantiate(Resources.Load<GameObject>(shipPath));
        ship.name = "spaceship";
        this.texte = caixa.GetComponent<Text>();
        this.texte.text = "Puntuacio: " + this.puntuacio;

        // Objects are gathered by tag while still active, before being hidden, since
        // FindGameObjectsWithTag finds only active objects.
        this.gameOverObjects = GameObject.FindGameObjectsWithTag("UIDEAD");
        this.highScoreObjects = GameObject.FindGameObjectsWithTag("SCORE");

        hideGameOver();
        HideHighScore();

        xfadeAudio.CrossFade(this.normalSong, 0.5f, 0.0f, 0.0f);

    }

    public int GetLevel()
    {
        return this.level;
    }

    public void AfegirPunts(int punts)
    {

        int oldLevel = this.level;
        this.puntuacio = this.puntuacio + punts;
        this.texte.text = "Puntuacio: " + this.puntuacio;
        // Integer division already floors: 2999 gives level 2 and 3000 gives level 3.
        this.level = Mathf.FloorToInt(this.puntuacio / 1000);

        // level % 1 is zero for every integer, so any rise in level spawns a powerup.
        if (oldLevel < level && level % 1 == 0)
        {
            this.spawn.SpawnPowerup();
        }

        // Only the new level is tested. Going from 4980 to 5020 points (level 4 to 5) calls a
        // boss, but a single gain that jumps from level 3 to 6 does not.
        if (oldLevel < level && this.level % 5 == 0)
        {
            this.InstanciaMonstre();
        }

    }

    private void InstanciaMonstre()
    {
        xfadeAudio.CrossFade(this.bossSong, 0.5f, 3.5f, 0.0f);
        this.spawn.SpawnBoss();

        this.backgroundController.SlowScroll();
    }

    public void IniciPrimeraFaseMonstre()
    {
    }

    public void FinalitzaMonstre()
    {

        this.backgroundController.NormalScroll();
        xfadeAudio.CrossFade(this.normalSong, 0.5f, 3.5f, 0.0f);
        this.spawn.EndedBoss();

    }

    public bool IsGameOver()
    {
        return this.isGameOver;
    }

    public void StopMusic()
    {
        xfadeAudio.CrossFade(null, 0.5f, 0.0f, 0.0f);
    }

    public void GameOver()
    {
        // Timescale 0 freezes scaled time, so Invoke timers and physics stop while the game-over
        // screen shows.
        Time.timeScale = 0;
        isGameOver = true;

        SaveHighScore();
        showGameOver();
    }

    public void SaveHighScore()
    {

        // The score lands in the first slot it beats, after the lower slots are shifted down one
        // place. Missing keys read as 0.
        if (this.puntuacio > PlayerPrefs.GetInt("HighScore"))
        {
            BaixaPuntuacions(1);
            PlayerPrefs.SetInt("HighScore", this.puntuacio);
            // The high-score objects are shown only for a new first place.
            ShowHighScore(true);

        }
        else if (this.puntuacio > PlayerPrefs.GetInt("HighScore2"))
        {
            BaixaPuntuacions(2);
            PlayerPrefs.SetInt("HighScore2", this.puntuacio);

        }
        else if (this.puntuacio > PlayerPrefs.GetInt("HighScore3"))
        {
            BaixaPuntuacions(3);
            PlayerPrefs.SetInt("HighScore3", this.puntuacio);

        }
        else if (this.puntuacio > PlayerPrefs.GetInt("HighScore4"))
        {
            BaixaPuntuacions(4);
            PlayerPrefs.SetInt("HighScore4", this.puntuacio);

        }
        else if (this.puntuacio > PlayerPrefs.GetInt("HighScore5"))
        {
            BaixaPuntuacions(5);
            PlayerPrefs.SetInt("HighScore5", this.puntuacio);

        }

    }

    /// <summary>
    /// Moves the scores from this slot down one place, so the fifth drops off and the slot is free.
    /// </summary>
    private void BaixaPuntuacions(int slot)
    {
        for (int i = 5; i > slot; i--)
        {
            // Slot 1 uses the key HighScore with no number, hence the special case at i == 2. For
            // slot 2 the loop copies 4 into 5, 3 into 4 and 2 into 3; for slot 5 it copies
            // nothing.
            PlayerPrefs.SetInt("HighScore" + i, PlayerPrefs.GetInt(i == 2 ? "HighScore" : "HighScore" + (i - 1)));
        }
    }

    public void ShowHighScore(bool newHigh)
    {

        foreach (GameObject obj in highScoreObjects)
        {
            obj.SetActive(true);
        }

    }

    public void HideHighScore()
    {

        foreach (GameObject obj in highScoreObjects)
        {
            obj.SetActive(false);
        }

    }


    public void showGameOver()
    {
        // mostrem tots els gameObjetcs que es troben amb l'etiqueta
        foreach (GameObject obj in gameOverObjects)
        {
            obj.SetActive(true);
        }

    }

    public void hideGameOver()
    {
        // amaguem tots els gameObjects que es troben amb l'etiqueta
        foreach (GameObject obj in gameOverObjects)
        {
            obj.SetActive(false);
        }

    }
}
