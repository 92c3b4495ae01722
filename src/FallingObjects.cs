/*
 * Spawns prefab instances at a random x along startPositionY, one every delaySpeed seconds, while
 * a flag stays set. Each instance gets a random sprite, sorting settings, a random target x at
 * endPositionY, and random move and rotation speeds. LetStart and StopFalling switch the flag from
 * outside, and a positive selfStopTime runs the pair on its own at startup.
 */
using UnityEngine;
using System.Collections;

public class FallingObjects : MonoBehaviour {

	public Transform objectPrefab;
	public float delaySpeed;
	public Sprite[] allSprites;

	public float startPositionY;
	public float endPositionY;
	public float maxLeft;
	public float maxRight;

	public string layerName;
	public int layerIndex = 25;
	public float selfStopTime;
	private bool keepFalling;

	void Start()
	{
		// Set before the first spawn, which runs immediately inside LetStart.
		if (string.IsNullOrEmpty (layerName)) {
			layerName = "Background";
		}

		if (selfStopTime > 0) {
			StartCoroutine (SelfStartAndStop ());
		}
	}

	IEnumerator SelfStartAndStop()
	{
		LetStart ();
		yield return new WaitForSeconds (selfStopTime);
		StopFalling ();
	}

	public void LetStart()
	{
		keepFalling = true;
		StartCoroutine (StartFalling ());
	}

	public void StopFalling()
	{
		keepFalling = false;
	}

	IEnumerator StartFalling()
	{
		// The flag is read only after each wait, so StopFalling takes effect at the next
		// iteration; calling LetStart while a loop runs starts a second loop sharing the flag.
		while (keepFalling) {
			var yPoint = startPositionY;
			Vector3 origin = new Vector3 (Random.Range (maxLeft, maxRight), yPoint);
			var fallObject = Instantiate (objectPrefab, origin, Quaternion.identity) as Transform;
			fallObject.transform.parent = transform;
			var imageIndex = Random.Range (0, allSprites.Length);
			var spriteR = fallObject.GetComponentInChildren<SpriteRenderer> (); 
			spriteR.sprite = allSprites [imageIndex];
			spriteR.sortingOrder = layerIndex;
			spriteR.sortingLayerName = layerName;

			var move = fallObject.GetComponent<MoveObject>();
			move.newPosition = new Vector3 (Random.Range(maxLeft, maxRight), endPositionY);
			move.speed = (Random.Range(2.0f, 4.5f));

			var rotateObj = fallObject.GetComponent<RotateObject>();
			rotateObj.speed = (Random.Range(0.7f, 2.5f));

			yield return new WaitForSeconds (delaySpeed);
		}
	}
}
