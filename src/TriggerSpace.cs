/*
 * Entering this trigger plays the Move component on Another.
 */
using UnityEngine;

public class TriggerSpace : MonoBehaviour {
	public GameObject Another;

	void OnTriggerEnter(Collider other) {
		PlayerAnimation ();
	}
	void PlayerAnimation()
	{
		Another.GetComponent<Move> ().Play ();
	}
}
