/*
 * Toggles a game setting only after the pointer is held on this element for two seconds, showing a
 * countdown prompt meanwhile. OnPointerDown shows the panel and starts both the hold timer and a
 * separate two-second hide. Lifting or leaving the pointer stops only the hold timer, so the
 * setting stays unchanged while the panel still hides on schedule.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PressandHoldSetting : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	public RectTransform textPanel;
	public Text secondsText;
	//buttonId  1.child lock 2.Mute Game
	public int buttonId = 0;
	public string displayTextEnable;
	public string displayTextDisable;
    public void OnPointerDown(PointerEventData eventData)
    {
		textPanel.gameObject.SetActive (true);
		// Started by name so that OnPointerExit and OnPointerUp can stop it with StopCoroutine
		// using the same string.
		StartCoroutine ("startHoldTimer");
        StartCoroutine(startDisplay());
    }

	public void OnPointerExit(PointerEventData eventData) {
		StopCoroutine ("startHoldTimer");
	}

	public void OnPointerUp(PointerEventData eventData) {
		StopCoroutine ("startHoldTimer");
	}

	private IEnumerator startHoldTimer() {
		string text = string.Empty;
		bool isEnable = false;
		switch(buttonId)
		{
		case 1:
            isEnable = GameManager.isChildLock;
			break;
		case 2:
            isEnable = GameManager.isMute;
            break;
		}

        // With the setting currently on, the prompt offers the disabling text; buttonId 3 or 4
        // leave isEnable false and so show displayTextEnable.
        if (isEnable) {
            text = displayTextDisable;
        } else {
            text = displayTextEnable;
        }

        secondsText.text = "Press 2 seconds to "+ text;
		textPanel.gameObject.SetActive (true);
		yield return new WaitForSeconds(1);
		secondsText.text = "Press 1 second to " + text;
		textPanel.gameObject.SetActive (true);
		yield return new WaitForSeconds(1);
		textPanel.gameObject.SetActive (false);
		//buttonId  1.child lock 2.Mute Game
		switch(buttonId)
		{
		case 1:
			GameManager.instance.ChildLock();//ChildLock
			break;
		case 2:
			GameManager.instance.MuteGame();
			break;
		case 3:
			GameManager.instance.RateUsSave();
			break;
		case 4:
			GameManager.instance.RateUsNever();
			break;
		}
    }

    IEnumerator startDisplay() {
        yield return new WaitForSeconds(2);
        textPanel.gameObject.SetActive(false);
    }
	
}
