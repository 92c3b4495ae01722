/*
 * When anything enters this trigger, this collider becomes solid. If the entrant is named
 * "Monkey", every object tagged MovingAlphabet gets its collider enabled and turns non-kinematic
 * so physics moves it. After 1.5 seconds, every StaticAlphabet collider is enabled as well.
 */
using UnityEngine;
using System.Collections;

public class StartFallingScript : MonoBehaviour 
{

	void OnTriggerEnter2D(Collider2D colliderObject)
	{
		Collider2D collider2d = GetComponent<Collider2D>();
		// This runs for any entrant, so after the first contact this object stops reporting
		// trigger entries.
		collider2d.isTrigger = false;
		if (colliderObject.name == "Monkey") {
			EnablePolyColliders (true);
			StartCoroutine(DelayCircleColliders());
		}
	}
	//To enable the colliders of falling small alphabets
	void EnablePolyColliders(bool isEnabled)
	{
		GameObject[] polyObjects = GameObject.FindGameObjectsWithTag ("MovingAlphabet");
		foreach (GameObject polyObject in polyObjects)
		{
			Rigidbody2D body = polyObject.GetComponent<Rigidbody2D>();
			Collider2D collider2d = polyObject.GetComponent<Collider2D>();
			collider2d.enabled = isEnabled;
			body.isKinematic = !isEnabled;
		}
	}

	void EnableCircleColliders(bool isEnabled)
	{
		GameObject[] circleObjects = GameObject.FindGameObjectsWithTag ("StaticAlphabet");
		foreach (GameObject circleObject in circleObjects)
		{
			Collider2D collider2d = circleObject.GetComponent<Collider2D>();
			collider2d.enabled = isEnabled;
		}
	}

	//Enables the static alphabet colliders after a delay
	IEnumerator DelayCircleColliders()
	{
		yield return new WaitForSeconds (1.5f);
		EnableCircleColliders (true);
	}
}
