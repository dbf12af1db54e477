/*
 * Main menu: Awake makes sure a "__ddol" object exists, creating it from a prefab the first time,
 * then crossfades its first child's DoubleAudioSource to the menu song. The buttons play a click,
 * then load a scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManagerMenu : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
        GameObject ob = null;

        // The check avoids a second copy when returning to the menu. The name is reset because
        // Instantiate appends "(Clone)", which would break later lookups by "__ddol".
        if (GameObject.Find("__ddol") == null)
        {
            ob = Instantiate(Resources.Load<GameObject>("Prefabs/__ddol"));
            ob.name = "__ddol";
        }


        DoubleAudioSource dualSource = GameObject.Find("__ddol").transform.GetChild(0).gameObject.GetComponent<DoubleAudioSource>();
        AudioClip song = Resources.Load<AudioClip>("Audio/Songs/through space");
        dualSource.CrossFade(song, 0.5f, 0.1f, 0f);
    }
	void Start()
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void playButtonSound()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/clickmenu"), transform.position);
    }
    public void StartGame()
    {
        playButtonSound();

        SceneManager.LoadScene("ConfigNau");
    }
    public void ViewScores()
    {
        playButtonSound();
        SceneManager.LoadScene("Puntuacions");
    }
    public void ExitGame()
    {
        playButtonSound();
        Application.Quit();
    }


   
}
