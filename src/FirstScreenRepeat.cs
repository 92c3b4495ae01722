/*
 * Every 8 seconds, starting 0.8 seconds after start, enables the child animator for 1.4 seconds
 * and plays this object's sound if one exists.
 */
using UnityEngine;
using System.Collections;

public class FirstScreenRepeat : MonoBehaviour {

	private AudioSource audio;
	private Animator girlSpriteAnimator;

	void Start () {
		audio = GetComponent<AudioSource> ();
		girlSpriteAnimator = GetComponentInChildren<Animator> ();
		InvokeRepeating ("PlaySound", 0.8f, 8f);
	}

	void PlaySound()
	{
		StartCoroutine (AnimateAnimator ());
	}

	IEnumerator AnimateAnimator()
	{
		girlSpriteAnimator.enabled = true;
		if (audio != null) {
			audio.Play ();
		}

		yield return new WaitForSeconds (1.4f);

		girlSpriteAnimator.enabled = false;
	}
}
