/*
 * Counts aloud from 1 up to number in an endless loop. Each step reveals the next child sprite,
 * shows the numeral as one or two spawned sprites and plays its clip from GameManager. The
 * object's own audio sources then play before everything is hidden and the cycle restarts.
 * delayTime is private, so Start always sets it to 1.5 seconds.
 */
using UnityEngine;
using System.Collections;


public class ReadNumbers : MonoBehaviour 
{
	public int number = 0;
	public Vector3 spritePosition;
	public bool enableLetterAnimation = true;

	private SpriteRenderer[] allSprites;
	private AudioSource[] allAudios;
    private float delayTime;
	public float distanceInNumbers = 1.2f;

	GameObject newSprite;
	GameObject newSprite1;

    void Start()
    {
        if(delayTime == 0)
        {
            delayTime = 1.5f;
        }
	    
        // Assumes the second child holds at least number sprite renderers, inactive ones included,
        // in the same order as GameManager.instance.numberAudios.
        allSprites = transform.GetChild (1).GetComponentsInChildren<SpriteRenderer>(true);
		allAudios = GetComponents<AudioSource> ();
		StartCoroutine (DelayAudio ());
    }

	IEnumerator DelayAudio()
	{
		yield return new WaitForSeconds (delayTime);
		while (true) {
			//number sprites 
			//sprite and audio are in the same sequence
			for (int i = 1; i <= number; i++) {
				allSprites[i-1].gameObject.SetActive (true);
				ShowNumberSprite (i);
				GameManager.instance.numberAudios [i-1].Play ();
				yield return new WaitForSeconds (delayTime);
			}
			// allAudios[0] must exist; a second source plays one delay later unless it is set to
			// play on awake.
			allAudios [0].Play ();
			if (allAudios.Length > 1) {
				yield return new WaitForSeconds (delayTime);
				if (!allAudios [1].playOnAwake) {
					allAudios [1].Play ();
				}
			}
			yield return new WaitForSeconds (delayTime);
			for (int i = 0; i < allSprites.Length; i++) {
				allSprites [i].gameObject.SetActive (false);
			}
			DestroyNumSprites ();
			yield return new WaitForSeconds (delayTime / (4f));
		}
	}

	void ShowNumberSprite(int index)
	{
		// Only the latest numeral's sprites exist at any time, since the previous pair is
		// destroyed first.
		DestroyNumSprites ();

		Sprite[] numberSpriteArray = GameManager.instance.GetNumberSprites (index);
		newSprite = Instantiate(GameManager.instance.AlphabetSpritePrefab, spritePosition, Quaternion.identity) as GameObject;
		newSprite.transform.parent = transform;
		newSprite.GetComponent<SpriteRenderer>().sprite = numberSpriteArray[0];

		newSprite.GetComponent<Animator>().enabled = enableLetterAnimation;
		// A second sprite sits distanceInNumbers to the right, e.g. spritePosition.x 0 puts it at
		// x 1.2 with the default distance; its z is always 0.
		if (numberSpriteArray [1] != null) {
			newSprite1 = Instantiate(GameManager.instance.AlphabetSpritePrefab, new Vector3(spritePosition.x + distanceInNumbers, spritePosition.y, 0), Quaternion.identity) as GameObject;
			newSprite1.transform.parent = transform;
			newSprite1.GetComponent<SpriteRenderer> ().sprite = numberSpriteArray [1];
			newSprite1.GetComponent<Animator> ().enabled = enableLetterAnimation;
		}
	}

	void DestroyNumSprites()
	{
		if (newSprite != null)
			Destroy (newSprite);

		if (newSprite1 != null)
			Destroy (newSprite1);
	}
}
