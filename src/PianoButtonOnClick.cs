/*
 * Forwards a key button's click to the Piano on its parent's third child. It looks the Piano up in
 * Start or, failing that, on the first click. While the parent does not have exactly three
 * children, clicks are dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PianoButtonOnClick : MonoBehaviour {
    private Piano pianoScript;

    void Start()
    {
        if(this.transform.parent.childCount == 3)
        {
            pianoScript = this.transform.parent.GetChild(2).GetComponent<Piano>();
        }
    }
    public void OnClick(int buttonIndex)
    {
        if (pianoScript == null)
        {
            if (this.transform.parent.childCount == 3)
            {
                pianoScript = this.transform.parent.GetChild(2).GetComponent<Piano>();
                pianoScript.button_OnClick(buttonIndex);
            }
        }
        else
        {
            pianoScript.button_OnClick(buttonIndex);
        }         
	}	
}
