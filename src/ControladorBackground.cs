/*
 * Scrolls a background sprite left in a repeating loop. It can pause the scroll, or ease it into
 * and out of slow motion through coroutines that change a time divisor in steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControladorBackground : MonoBehaviour
{

    public float scrollSpeed;
    public float tileSizeZ;

    private Vector3 startPosition;
    private float pixel2units;
    private float previousScrollSpeed;
    private bool isPaused = false;
    private bool isSlow;

    private float newPosition, scroll;

    void Start()
    {
        startPosition = transform.position;
        Sprite sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
        // Pixels per unit of the sprite minus a fixed offset. This is the distance after which the
        // scroll wraps back to the start.
        pixel2units = sprite.rect.width / sprite.bounds.size.x - 4.3f;
    }

    float timeDivisor = 1;

    void Update()
    {

        if (!this.isPaused)
        {

            if (isSlow)
            {
                // While slowed, scroll time advances at 1/timeDivisor of real time, down to a
                // third when the divisor reaches 3.
                scroll += Time.deltaTime / timeDivisor;
            }
            else
            {
                scroll += Time.deltaTime;
            }

            newPosition = Mathf.Repeat(scroll * scrollSpeed, pixel2units);
            transform.position = startPosition + Vector3.left * newPosition;

        }

    }

    public void PauseScroll()
    {
        this.timeDivisor = 1;
        this.isPaused = true;
    }

    public void UnpauseScroll()
    {
        this.isPaused = false;
    }

    public void SlowScroll()
    {
        this.isSlow = true;

        StartCoroutine("_slowScroll");
    }

    public void NormalScroll()
    {
        StartCoroutine("_normalScroll");
    }

    IEnumerator _slowScroll()
    {

        // From 1 the divisor goes 1.5, 2, 2.5 and 3 at half-second intervals, reaching full
        // slowdown after about 1.5 seconds.
        while (this.timeDivisor < 3)
        {
            this.timeDivisor += 0.5f;
            yield return new WaitForSeconds(0.5f);
        }

    }

    IEnumerator _normalScroll()
    {

        while (this.timeDivisor > 1)
        {
            this.timeDivisor -= 0.5f;
            yield return new WaitForSeconds(0.5f);
        }

        this.isSlow = false;

    }

}
