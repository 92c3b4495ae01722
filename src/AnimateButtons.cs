/*
 * Periodically picks one of the child buttons at random and makes it briefly swell and shrink
 * back. Start caches the buttons. Update schedules a repeating AnimateButton call, first after 3 s
 * and then every 2 s, whenever none is scheduled. Each call starts a ZoomButton coroutine that
 * steps the chosen button's local scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimateButtons : MonoBehaviour
{
    Button[] allButtons;
    int buttonIndex;

    void Start()
    {
        buttonIndex = 0;
        allButtons = this.GetComponentsInChildren<Button>();
    }

    void Update()
    {

        // Update runs this check every frame, so if AnimateButton cancels the schedule while
        // inactive, it is started again once the component runs again.
        if (this.enabled && !IsInvoking("AnimateButton"))
        {
            InvokeRepeating("AnimateButton", 3f, 2f);
        }
    }

    void AnimateButton()
    {
        // Stops the repeating call and any running zoom while the object is inactive or this
        // component is disabled.
        if (!isActiveAndEnabled)
        {
            CancelInvoke();
            StopAllCoroutines();
            return;
        }
        int randomNumber = Random.Range(0, allButtons.Length);
        // Rerolls until the index differs from the last one, so no button zooms twice in a row;
        // because buttonIndex starts at 0, the first pick is never button 0.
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

        // The scale starts at 1 no matter what it was, then grows x and y by 0.01 every 0.02 s for
        // about ten steps, up to roughly 1.1; z stays 1.
        for (float t = 0.0f; t <= zoomScale; t += increase)
        {
            yield return new WaitForSeconds(0.02f);
            newScale.x += increase;
            newScale.y += increase;
            buttonChosen.transform.localScale = newScale;
        }

        yield return new WaitForSeconds(0.02f);
        for (float t = 1.1f; t >= 1; t -= increase)
        {
            yield return new WaitForSeconds(0.02f);
            newScale.x -= increase;
            newScale.y -= increase;
            buttonChosen.transform.localScale = newScale;
        }
    }
}
