using System.Collections;
using UnityEngine;

/// <summary>
/// The game's music player, on the first child of "__ddol". It has two AudioSources of its own:
/// CrossFade starts the new song on the idle one while the playing one fades out.
/// </summary>
public class DoubleAudioSource : MonoBehaviour
{
    private AudioSource font1;
    private AudioSource font2;
    private AudioSource fontActual;
    private int fades;

    void Awake()
    {
        this.font1 = gameObject.AddComponent<AudioSource>();
        this.font2 = gameObject.AddComponent<AudioSource>();
        this.font1.loop = true;
        this.font2.loop = true;
        this.fontActual = this.font2;
    }

    /// <summary>
    /// After delay seconds the idle source plays clip, rising from 0 to maxVolume over fadingTime,
    /// while the playing one falls to 0 and stops. A null clip fades to silence; a fadingTime of 0
    /// switches at once. A later call takes over from one still fading.
    /// </summary>
    public void CrossFade(AudioClip clip, float maxVolume, float fadingTime, float delay)
    {
        this.fades++;
        StartCoroutine(this.Fade(this.fades, clip, maxVolume, fadingTime, delay));
    }

    // Time here is unscaled, so the music still changes while the game is paused or over.
    private IEnumerator Fade(int fade, AudioClip clip, float maxVolume, float fadingTime, float delay)
    {
        for (float t = 0; t < delay; t += Time.unscaledDeltaTime)
        {
            yield return null;
        }

        if (fade != this.fades)
        {
            yield break;
        }

        AudioSource sortint = this.fontActual;
        float volumSortint = sortint.volume;
        this.fontActual = (sortint == this.font1) ? this.font2 : this.font1;
        this.fontActual.clip = clip;
        this.fontActual.volume = 0;
        this.fontActual.Play();

        for (float t = 0; t < fadingTime; t += Time.unscaledDeltaTime)
        {
            if (fade != this.fades)
            {
                yield break;
            }
            sortint.volume = volumSortint * (1 - t / fadingTime);
            this.fontActual.volume = maxVolume * t / fadingTime;
            yield return null;
        }

        if (fade == this.fades)
        {
            sortint.volume = 0;
            sortint.Stop();
            this.fontActual.volume = maxVolume;
        }
    }
}
