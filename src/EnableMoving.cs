/*
 * Runs one round of the matching game. When another collider enters this object's trigger, the
 * trigger is disarmed, every button gets an active collider and physics body and leaves its layout
 * so it can be dragged, and the entering object's animator is cycled every 5.5 seconds. Each frame
 * the shared matched count is compared with the button total; when they meet, the idle loop is
 * stopped and a celebration spawns falling objects and candy, then re-arms the trigger and freezes
 * the buttons again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnableMoving : MonoBehaviour {

	public Transform candyPrefab;

	private AudioSource monkeyAudio;
	private Button[] buttons;
	private Animator monkeyAnimator;
	private int monkeyAnimationIndex;
	private FallingObjects fallingObjs;

	private AudioSource[] allAudios;

	void Start()
	{
		buttons = transform.parent.GetChild (1).GetComponentsInChildren<Button> (true);
		GameManager.instance.buttonsCount = buttons.Length;
		GameManager.instance.buttonsMatchedCount = 0;

		allAudios = GetComponents<AudioSource> ();

		fallingObjs = GetComponent<FallingObjects> ();
	}
		
	void Update()
	{
		if (GameManager.instance.buttonsMatchedCount == GameManager.instance.buttonsCount) {
			// Resetting the count stops the condition from starting the celebration again on the
			// next frame.
			GameManager.instance.buttonsMatchedCount = 0;
			StopAllCoroutines ();
			StartCoroutine (GameOverAnimation ());
		}
	}

	void OnTriggerEnter2D(Collider2D colliderObject)
	{
		GameManager.instance.buttonsMatchedCount = 0;

		// Expects at least three AudioSources on this object; indexes 0, 1 and 2 are used here and
		// in GameOverAnimation.
		allAudios [0].Play ();
		allAudios [2].PlayDelayed (0.9f);

		monkeyAudio = colliderObject.transform.GetComponent<AudioSource> ();
		monkeyAudio.Play ();
		var myCollider = GetComponent<Collider2D> ();
		myCollider.isTrigger = false;
		myCollider.enabled = false;

		EnableColliders (true);
		monkeyAnimator = colliderObject.transform.GetComponent<Animator> ();
		StartCoroutine (AnimateMonkey ());
	}

	void EnableColliders(bool isEnabled)
	{
		GameManager.instance.buttonsCount = buttons.Length;
		foreach (var button in buttons) {
			Rigidbody2D rigidBody =  button.GetComponent<Rigidbody2D> ();
			Collider2D collider =  button.GetComponent<Collider2D> ();
			collider.enabled = isEnabled;
			rigidBody.isKinematic = !isEnabled;
			button.GetComponentInParent<HorizontalLayoutGroup>().enabled = false;
		}
	}

	IEnumerator AnimateMonkey()
	{
		while (true) {
			yield return new WaitForSeconds (5.5f);

			var tempMonkeyAnimationIndex = Random.Range (0, 3);

			// Integer Random.Range excludes the upper bound, so the index is 0, 1 or 2, and the
			// loop repeats until it differs from the last one.
			while (tempMonkeyAnimationIndex == monkeyAnimationIndex) {
				tempMonkeyAnimationIndex = Random.Range (0, 3);
			}
			monkeyAnimationIndex = tempMonkeyAnimationIndex;

			monkeyAnimator.SetInteger ("index", monkeyAnimationIndex);
			monkeyAudio.PlayDelayed (0.05f);
		}
	}

	IEnumerator GameOverAnimation()
	{
		fallingObjs.LetStart ();

		yield return new WaitForSeconds (0.05f);
		allAudios [1].Play ();

		for (int i=0; i<5; i++) {
			Vector3 blastPosition = new Vector3 (Random.Range (-3.2f,4.0f), Random.Range (-1.9f,1f), 1);
			Instantiate (candyPrefab.gameObject, blastPosition, Quaternion.identity);
			yield return new WaitForSeconds (1.1f);
		}

		fallingObjs.StopFalling ();
		var myCollider = GetComponent<Collider2D> ();
		myCollider.isTrigger = true;
		myCollider.enabled = true;
		EnableColliders (false);

		if (monkeyAnimationIndex == 0) {
			monkeyAnimationIndex = 1;				
		} else {
			monkeyAnimationIndex = 0;
		}

		monkeyAnimator.SetInteger ("index", monkeyAnimationIndex);
		monkeyAudio.PlayDelayed (0.05f);
	}
}
