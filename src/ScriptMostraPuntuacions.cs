/*
 * Fills the attached Text with the five stored high scores, best first. A key that was never saved
 * shows as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptMostraPuntuacions : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        Text textField = this.GetComponent<Text>();

        textField.text =
              "1 - " + PlayerPrefs.GetInt("HighScore")
            + "\n" + "2 - " + PlayerPrefs.GetInt("HighScore2")
            + "\n" + "3 - " + PlayerPrefs.GetInt("HighScore3")
            + "\n" + "4 - " + PlayerPrefs.GetInt("HighScore4")
            + "\n" + "5 - " + PlayerPrefs.GetInt("HighScore5")
            ;
    }
}
