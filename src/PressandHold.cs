/*
 * A menu button that honours a child lock. With GameManager.isChildLock set, button 0 and, outside
 * level 0, positive-id buttons need a two-second hold that shows a countdown panel before they
 * fire. Releasing or leaving the button early stops the hold. Without the lock the button fires on
 * release: positive ids go to MenuButtonClick and the rest to Exit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PressandHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public RectTransform textPanel;
    public Text secondsText;
    public int buttonId;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameManager.isChildLock)
        {
            // && binds tighter than ||, so this reads (Level != 0 && buttonId > 0) || buttonId ==
            // 0; a positive id at level 0 skips the hold and fires at once on press.
            if (GameManager.Level != 0 && buttonId > 0 || buttonId == 0)
            {
                textPanel.gameObject.SetActive(true);
                // Started by name so that StopCoroutine with the same name can end it;
                // startDisplay is not stopped that way and hides the panel after two seconds in
                // any case.
                StartCoroutine("startHoldTimer");
                StartCoroutine(startDisplay());
            }
            else
            {
                GameManager.instance.MenuButtonClick(buttonId);
            }
        }
        
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (GameManager.isChildLock)
        {
            StopCoroutine("startHoldTimer");
        }        
    }

   public void OnPointerUp(PointerEventData eventData)
    {
        if (GameManager.isChildLock)
        {
            // With the lock on, a release never fires the button; only a completed hold does.
            StopCoroutine("startHoldTimer");
        }
        else if (buttonId > 0)
        {
            GameManager.instance.MenuButtonClick(buttonId);
        }
        else
        {
            GameManager.instance.Exit();
        }
    }

    IEnumerator startHoldTimer()
    {
        secondsText.text = "Press for 2 seconds to Exit";
        textPanel.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        secondsText.text = "Press for 1 seconds to Exit";
        textPanel.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        textPanel.gameObject.SetActive(false);

        // Same routing as an unlocked release: positive ids go to the menu and the others exit.
        if (buttonId > 0)
        {
            GameManager.instance.MenuButtonClick(buttonId);
        }
        else
        {
            GameManager.instance.Exit();
        }
    }

    IEnumerator startDisplay()
    {
        yield return new WaitForSeconds(2f);
        textPanel.gameObject.SetActive(false);
    }
}
