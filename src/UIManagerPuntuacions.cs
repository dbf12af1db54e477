/*
 * Scores screen: Awake crossfades the "__ddol" music to this screen's song, so that object must
 * already exist. The back button plays a click and loads the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManagerPuntuacions : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        DoubleAudioSource dualSource = GameObject.Find("__ddol").transform.GetChild(0).gameObject.GetComponent<DoubleAudioSource>();
        dualSource.CrossFade(Resources.Load<AudioClip>("Audio/Songs/enchanted tiki 86"), 0.5f, 0.1f, 0f);
	}

    public void TornarMenu()
    {
        playButtonSound();
        SceneManager.LoadScene("Menu");
    }
    void playButtonSound()
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/Sounds/clickmenu"), transform.position);
    }

}
