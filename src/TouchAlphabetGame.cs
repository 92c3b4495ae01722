using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TouchAlphabetGame : MonoBehaviour 
{
	public float delayTime;
	public Vector3 spritePosition;
	public GameObject blastParticle;

	string charName = string.Empty;
	/// <summary>
	/// Static, so all instances share the current and previous letter objects.
	/// </summary>
	static GameObject currentObject;
	static GameObject oldObject;
	private AudioSource singleAudioSource;
	private AudioSource touchAudio;
	private AudioSource rightWrongAudio;
	Animator girlSpriteAnimator;

	int incorrectCount = 0;
	int timesPlayed = 0;
	Animator alphabetAnimator;
	Animator selectedButtonAnimator;
	Button selectedButton;

	void Awake()
	{
		if (delayTime == 0) {
			delayTime = 1.5f;
		}
		singleAudioSource = gameObject.AddComponent<AudioSource>();
		girlSpriteAnimator = GetComponentInChildren<Animator> ();
	}
	
	void Start()
	{
		AudioSource[] audios = transform.GetComponents<AudioSource> ();
		// Expects at least three AudioSources in this order: touch sound, intro played once,
		// right/wrong feedback.
		touchAudio = audios [0];
		rightWrongAudio = audios [2];
		audios [1].PlayDelayed (0.4f);
		StartCoroutine (AnimateAnimator (false));
		StartCoroutine (GenerateRandomSpriteWithDelay(delayTime));
	}

	void Update()
	{
		//This is called by the delegate -> alphabet_Touch
		if (!string.IsNullOrEmpty (GameManager.instance.alphabetClickedName)) {
			alphabet_Touch(GameManager.instance.alphabetClickedName);
			GameManager.instance.alphabetClickedName = string.Empty;
		}
	}

	void GenerateRandomSprite()
	{
		incorrectCount = 0;
		timesPlayed = 0;
		// Range's upper bound is exclusive for ints, so charId is 0-25 and charName 'a'-'z'.
		int charId = UnityEngine.Random.Range (0, 26);
        charName = ((char)(charId + 97)).ToString();

		GameObject newSprite = Instantiate(GameManager.instance.AlphabetSpritePrefab, spritePosition, Quaternion.identity) as GameObject;
		newSprite.transform.parent = transform;
		newSprite.transform.localScale += new Vector3 (0.2f, 0.2f, 0);
		newSprite.name = charName;
		newSprite.GetComponent<SpriteRenderer>().sprite = GameManager.instance.AlphabetSprites[charId];
		alphabetAnimator = newSprite.GetComponent<Animator> ();
		currentObject = newSprite;
		// animateAlphabet is false here, so this only plays the character animation for delayTime.
		StartCoroutine (AnimateAnimator (false));
		//Play Audio:
		PlayAudio ();
		// Repeats the letter after 4 s and then every 6 s until a right answer cancels it.
		InvokeRepeating ("RepeatLetter", 4.0f, 6.0f);
	}

	IEnumerator GenerateRandomSpriteWithDelay(float delaySprite)
	{
		yield return new WaitForSeconds (delaySprite);
		GenerateRandomSprite ();
	}

	IEnumerator AnimateAnimator(bool animateAlphabet)
	{
		girlSpriteAnimator.enabled = true;
		if (animateAlphabet) {
			// Only called with true after GenerateRandomSprite has set alphabetAnimator.
			alphabetAnimator.SetBool ("wrong", true);
		}
		yield return new WaitForSeconds (delayTime);
		girlSpriteAnimator.enabled = false;
		if (animateAlphabet) {
			alphabetAnimator.SetBool ("wrong", false);
		}
	}
	
	//This function is called from GameManager
	public void alphabet_Touch(string alphabetName)
	{
		//Change the UI colors when to touch the alphabets
		GameManager.instance.ChangeUIColor(UnityEngine.Random.Range(1,18));

		// Once answered, the letter counts no more until the next one shows.
		if (string.Equals (alphabetName, charName) && currentObject != null) {
			//Right answer
			Instantiate(blastParticle, spritePosition, Quaternion.identity);
			// Stops the repeating prompt and running animations before the next letter is
			// scheduled, so old prompts do not overlap the new letter.
			StopAllCoroutines ();
			CancelInvoke ();
			rightWrongAudio.clip = GameManager.instance.GetRightSound ();
			rightWrongAudio.PlayDelayed (0.4f);
			oldObject = currentObject;
			DestroyPrefabObject ();
			incorrectCount = 0;
			timesPlayed = 0;
			//If it is right answer, stop animating the wrong buttons
			StopAnimateButton();
			StartCoroutine (GenerateRandomSpriteWithDelay(delayTime));
		} else {
			// Wrong touches before the first letter appears are ignored.
			if (currentObject != null) {
				Button btnAnimate = GameManager.instance.GetAlphabetButton (alphabetName);
				// Runs on the button, so a right answer's StopAllCoroutines lets the shake finish.
				btnAnimate.StartCoroutine (AnimateWrongText (btnAnimate));
				rightWrongAudio.clip = GameManager.instance.GetWrongSound ();
				rightWrongAudio.PlayDelayed (0.4f);
				//When its wrong answer
				incorrectCount++;
				// The hint starts exactly on the fourth wrong touch; later wrong touches do not
				// restart it.
				if (incorrectCount == 4) {
					//animate the alphabet on the button to help the child
					StartAnimateButton();
				}
			}
		}
	}
	//Destroy the previously attached sprite object
	void DestroyPrefabObject()
	{
		if (oldObject != null) {
			Destroy (oldObject);
		}
	}

	void PlayAudio()
	{
		singleAudioSource.clip = Resources.Load (Constants.RESOURCE_ALPHABETSOUNDS + charName) as AudioClip;
		singleAudioSource.volume = 0.8f;
		singleAudioSource.pitch = 1.23f;
		touchAudio.Play ();
		singleAudioSource.PlayDelayed (0.5f);
	}
	void RepeatLetter()
	{
		if (currentObject != null) {
			StartCoroutine (AnimateAnimator (true));
			PlayAudio ();
		}
		timesPlayed++;
		// After four unanswered repeats, about 22 s after the letter appears, the correct button
		// is highlighted.
		if (timesPlayed == 4) {
			//animate the alphabet on the button to help the child
			StartAnimateButton();
		}
	}

	//Starts animating the alphabet on the button
	void StartAnimateButton()
	{
		selectedButton = GameManager.instance.GetAlphabetButton (charName);
		// Expects a Text child on the button; the red tint is applied only if that text has an
		// Animator.
		selectedButtonAnimator = selectedButton.GetComponentInChildren<Text> ().GetComponent<Animator> ();
		if (selectedButtonAnimator != null) 
		{
			selectedButtonAnimator.SetBool ("wrong", true);
			selectedButton.GetComponent<Image> ().color = Color.red;
		}
	}

	//Stop animating the previously selected alphabet button
	void StopAnimateButton()
	{
		if (selectedButtonAnimator != null) {
			selectedButtonAnimator.SetBool("wrong", false);
			selectedButton.GetComponent<Image> ().color = Color.white;
		}
	}

	//Tremors animation
	IEnumerator AnimateWrongText(Button buttonAnimate)
	{
		RectTransform trans = buttonAnimate.GetComponentInChildren<Text> ().GetComponent<RectTransform> ();
		// Shifts +2, -4, +2 so the text ends exactly where it started.
		trans.anchoredPosition = new Vector2 (trans.anchoredPosition.x + 2, trans.anchoredPosition.y);
		yield return new WaitForSeconds (0.1f); 
		trans.anchoredPosition = new Vector2 (trans.anchoredPosition.x - 4, trans.anchoredPosition.y);
		yield return new WaitForSeconds (0.1f);
		trans.anchoredPosition = new Vector2 (trans.anchoredPosition.x + 2, trans.anchoredPosition.y);
	}
}
