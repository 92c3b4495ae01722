/*
 * Zooms child buttons at random on a timer and also zooms a given button when it is clicked. Start
 * caches the buttons. Update keeps AnimateButton repeating, first after 3 s and then every 2 s.
 * Each call starts a ZoomButton coroutine, and OnButton_Click starts the same coroutine for the
 * clicked button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BalloonGameMusic : MonoBehaviour
{
    Button[] allButtons;
    int buttonIndex;
    // Use this for initialization
    void Start()
    {
        buttonIndex = 0;
        allButtons = this.GetComponentsInChildren<Button>();

    }

    // Update is called once per frame
    void Update()
    {

        if (this.enabled && !IsInvoking("AnimateButton"))
        {
            // The schedule is only added when none is pending, so calling this every frame never
            // stacks repeats.
            InvokeRepeating("AnimateButton", 3f, 2f);
        }
    }

    void AnimateButton()
    {
        if (!isActiveAndEnabled)
        {
            CancelInvoke();
            StopAllCoroutines();
            return;
        }
        int randomNumber = Random.Range(0, allButtons.Length);
        // Rerolls until the pick differs from the previous button; with buttonIndex starting at 0,
        // the first random zoom never picks button 0.
        while (randomNumber == buttonIndex)
        {
            randomNumber = Random.Range(0, allButtons.Length);
        }
        buttonIndex = randomNumber;

        StartCoroutine(ZoomButton(allButtons[randomNumber]));
    }

    IEnumerator ZoomButton(Button buttonChosen)
    {
        float increase = 0.01f;
        float zoomScale = 0.1f;
        Vector3 newScale = new Vector3(1f, 1f, 1f);

        for (float t = 0.0f; t <= zoomScale; t += increase)
        {
            yield return new WaitForSeconds(0.02f);
            newScale.x += increase;
            newScale.y += increase;
            buttonChosen.transform.localScale = newScale;
        }

        yield return new WaitForSeconds(0.02f);
        // The counter runs from 1.1 down to 1, about ten 0.01 steps, which undoes the growth of
        // the first loop.
        for (float t = 1.1f; t >= 1; t -= increase)
        {
            yield return new WaitForSeconds(0.02f);
            newScale.x -= increase;
            newScale.y -= increase;
            buttonChosen.transform.localScale = newScale;
        }
    }

    /// <summary>
    /// invoked from parentnote button click event
    /// </summary>
    public void OnButton_Click(int index)
    {
        // The index is a position in the child buttons in the order cached by Start. This zoom can
        // run at the same time as a random one on the same button.
        StartCoroutine(ZoomButton(allButtons[index]));

    }
}
