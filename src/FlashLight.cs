/*
 * After the player leaves its trigger, this plays a sound and flickers the light 3 s later. It
 * kills the player if the player is not on a transfer at that moment, then repeats every 10 to 19
 * s until StopLight halts it.
 */
using UnityEngine;
using System.Collections;

public class FlashLight : MonoBehaviour {
	public AudioSource ac;
	public Light _light;
	bool IsON;

	void OnTriggerExit(Collider other){
		if (other.tag == "Player" && !IsON) {
			IsON=true;
			StartCoroutine (LightFlash ());
		}
	}

	public void StopLight(){
		StopAllCoroutines ();
	}

	IEnumerator LightFlash()
	{
		ac.Play ();
		yield return new WaitForSeconds (3f);
		_light.enabled=true;
		yield return new WaitForSeconds(0.2f);
		_light.enabled =false;
		yield return new WaitForSeconds(0.1f);
		_light.enabled=true;
		if (!PlayerManager._Instance.IsOnTransfer) {
			PlayerManager._Instance.Godie ();
		}
		yield return new WaitForSeconds(0.2f);
		_light.enabled =false;
		yield return new WaitForSeconds(Random.Range(10,20));
		StartCoroutine(LightFlash());
	}
}
