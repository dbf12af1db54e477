using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the root of the "__ddol" prefab and keeps it across scene loads, so the music player and
/// the arguments chosen in one scene reach the next one.
/// </summary>
public class Ddol : MonoBehaviour
{
    private ArrayList arguments;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// The selection screen sets the chosen ship here before loading the game scene.
    /// </summary>
    public void SetArguments(ArrayList arguments)
    {
        this.arguments = arguments;
    }

    public ArrayList GetArguments()
    {
        return this.arguments;
    }
}
