/*
 * Accepts a dragged button only when it is released over its own parent slot, then locks it in
 * place. Enabling the layout group snaps the button into position and makes its IsDropped true,
 * its collider is disabled and its body made kinematic, and a sound, a particle effect and the
 * shared matched count mark the match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class Drop : MonoBehaviour, IDropHandler
{
	private AudioSource rightWrongAudio;

	void Start()
	{
		rightWrongAudio = transform.parent.GetComponentInParent<AudioSource>();
	}

	public void OnDrop(PointerEventData eventData)
	{
		var image = eventData.pointerDrag.GetComponent<Drag>();
		if (image != null && !image.IsDropped && image.buttonRectTransform.parent.Equals (transform)) {
			image.GetComponentInParent<HorizontalLayoutGroup>().enabled = true;
			EnableCollider (image.buttonRectTransform, false);
			image.transform.localRotation = transform.rotation;
			PlayRightExpression ();
			ShowSparkAnimation (image.transform);
		
			// EnableMoving ends the round when this count equals the total number of buttons.
			GameManager.instance.buttonsMatchedCount += 1;
		}
	}

	void PlayRightExpression()
	{
		rightWrongAudio.clip = GameManager.instance.GetRightSound ();
		rightWrongAudio.pitch = 1.22f;
		rightWrongAudio.PlayDelayed (0.4f);
	}

	void EnableCollider(RectTransform button, bool isEnabled){
		Rigidbody2D rigidBody =  button.GetComponent<Rigidbody2D> ();
		Collider2D collider =  button.GetComponent<Collider2D> ();
		collider.enabled = isEnabled;
		rigidBody.isKinematic = !isEnabled;

		button.GetComponent<CanvasGroup> ().blocksRaycasts = !isEnabled;
	}

	void ShowSparkAnimation(Transform objTransform)
	{
		Instantiate(GameManager.instance.sparkParticle, objTransform.position, Quaternion.identity);
	}
}
