/*
 * Spells audioWord out: after a delay it speaks the whole word, then for each character spawns a
 * letter sprite and plays that character's clip. It then speaks the word again and starts a
 * repeating sound on the object's AudioSource. Clips are loaded from Resources under
 * Constants.RESOURCE_ALPHABETSOUNDS, and sprites run left to right from spritePosition, wrapping
 * once to a second row.
 */
using UnityEngine;
using System.Collections;


public class ReadSpelling : MonoBehaviour 
{
	public string audioWord = string.Empty;
	public float delayTime;
	public Vector3 spritePosition;
	public int breakLineAtChar = 0;
	public bool enableLetterAnimation;
	public float characterDistance;
	private AudioSource singleAudioSource;
	private AudioSource repeatAudio;
	int characterCount = 0;
	private Vector3 originalSpritePosition;
	void Start()
	{
		if (delayTime == 0) {
			delayTime = 1.5f;
		}

		if (characterDistance == 0) {
			characterDistance = 1.02f;
		}

		singleAudioSource = gameObject.AddComponent<AudioSource>();
		originalSpritePosition = spritePosition;
		// An empty audioWord starts nothing, so no letters or sounds appear.
		if (!string.IsNullOrEmpty (audioWord)) {
			StartCoroutine (DelayAudio ());
		}

		repeatAudio = transform.GetComponent<AudioSource> ();
	}

	IEnumerator DelayAudio()
	{
		yield return new WaitForSeconds (delayTime);
		PlayAudio (audioWord);
		foreach (char letter in audioWord) {
			yield return new WaitForSeconds (delayTime);
			ShowAlphabetSprite (letter);
			PlayAudio (letter.ToString());
		}
		yield return new WaitForSeconds (delayTime);
		PlayAudio (audioWord);
		PlayRepeatingAudio ();
	}

	void PlayRepeatingAudio() {
		if (repeatAudio != null) {
			repeatAudio.enabled = true;
			InvokeRepeating ("PlaySound", 4.0f, 6.0f);
		}
	}

	//To play the audio after 4 seconds and then every 6 seconds.
	void PlaySound() {
		repeatAudio.pitch = 1.25f;
		repeatAudio.Play();
	}

	void PlayAudio(string audio)
	{
		singleAudioSource.clip = Resources.Load (Constants.RESOURCE_ALPHABETSOUNDS + audio) as AudioClip;
		singleAudioSource.pitch = 1.22f;
		singleAudioSource.Play();
	}

	//used for display lower case alphabets
	void ShowAlphabetSprite(char letter)
	{
		characterCount++;
		// Maps 'a' to 'z' onto indices 0 to 25 of AlphabetSprites, e.g. 'c' gives 99 - 97 = 2, so
		// audioWord is expected to hold lowercase letters only.
		int spriteId = letter - 97;
		// When the count reaches breakLineAtChar, that letter starts a new row 1.1 units lower at
		// the original x; the default 0 never matches, so the word stays on one row.
		if (characterCount == breakLineAtChar) {
			spritePosition = new Vector3 (originalSpritePosition.x, originalSpritePosition.y-1.1f, 0);
		}
		GameObject newSprite = Instantiate (GameManager.instance.AlphabetSpritePrefab, spritePosition, Quaternion.identity) as GameObject;
		newSprite.transform.parent = transform;
		newSprite.name = letter.ToString();
		newSprite.GetComponent<SpriteRenderer> ().sprite = GameManager.instance.AlphabetSprites[spriteId];
		newSprite.GetComponent<Animator> ().enabled = enableLetterAnimation;
		float increaseValue = characterDistance;
		// Wide letters get 0.18 extra spacing, e.g. with the default 1.02 an 'm' pushes the next
		// letter 1.20 to the right.
		if(letter.Equals('m') || letter.Equals('w') || letter.Equals('o') || letter.Equals('q'))
		{
			increaseValue = 0.18f + characterDistance;
		}
		spritePosition = new Vector3(spritePosition.x + increaseValue, spritePosition.y, 0);
	}
}
