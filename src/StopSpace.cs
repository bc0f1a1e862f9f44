/*
 * Freezes whatever enters by disabling its PlayerManager and zeroing its animation speed.
 */
using UnityEngine;

public class StopSpace : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		other.GetComponent<PlayerManager>().enabled=false;
		other.GetComponentInChildren<Animator>().SetFloat("V",0);
	}
}
