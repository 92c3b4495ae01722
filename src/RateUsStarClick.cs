/*
 * Stores the chosen rating from a star button, redraws the stars, reveals the OK button and
 * message and hides the hand hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsStarClick : MonoBehaviour {

	public Button[] btnStars;
	public Sprite[] starImages;
	public Button btnOk;
	public Text textMessage;
	public Image handImage;

	public void OnStarClick(int btnId) {
		GameManager.instance.rateStarCount = btnId + 1;
		for(int i=0;i<btnStars.Length;i++)
		{
			// Stars up to and including the clicked index get starImages[1] and the rest
			// starImages[0], e.g. btnId 2 marks three stars and sets rating 3.
			if(i <= btnId)
			{
				btnStars[i].GetComponent<Image>().sprite = starImages[1];
			}
			else
			{
				btnStars[i].GetComponent<Image>().sprite = starImages[0];
			}
		}
		btnOk.gameObject.SetActive (true);
		textMessage.gameObject.SetActive (true);
		handImage.gameObject.SetActive (false);
	}

	public void RateClose()
	{
		GameManager.instance.RateUsClose ();
	}
}
