/*
 * After delay seconds, and then every repeatRate seconds, tints a random child sprite with a
 * random colour and fades it out. It waits showAgain seconds, then shows the sprite again at full
 * alpha.
 */
using UnityEngine;
using System.Collections;

public class DancingGameRays : MonoBehaviour
{

    private SpriteRenderer[] sprites;
    public float delay = 5f;
    public float repeatRate = 1f;
    public float showAgain = 2f;
    Color[] colors = { Color.white, Color.magenta, Color.yellow, Color.cyan, Color.green, Color.blue };
    // Use this for initialization
    void Start()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>();
        InvokeRepeating("AnimateRay", delay, repeatRate);
    }

    void AnimateRay()
    {
        int randomNumber = Random.Range(0, sprites.Length);
        sprites[randomNumber].color = colors[Random.Range(0, colors.Length)];
        StartCoroutine(FadeOutImage(sprites[randomNumber], 0.05f, 0.05f));
    }

    IEnumerator FadeOutImage(SpriteRenderer image, float delay, float waitTime)
    {
        Color fadeColor = image.color;
        fadeColor.a = 1f;
        // Steps alpha down by 0.05 every 0.05 s, about 20 steps or one second. A sprite picked
        // again mid-fade gets a second coroutine fading it at the same time.
        for (float t = 1f; t >= 0f; t -= delay)
        {
            yield return new WaitForSeconds(waitTime);
            fadeColor.a -= delay;
            image.color = fadeColor;
        }
        // Restores the same tint at full alpha after the wait.
        fadeColor.a = 1f;
        yield return new WaitForSeconds(showAgain); //wait and then fadein
        image.color = fadeColor;
    }
}
