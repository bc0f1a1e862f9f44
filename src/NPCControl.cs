/*
 * Godie hides the sprite and the Speak object and plays the shared Fx particle system here, then
 * removes only this component, not the object.
 */
using UnityEngine;

public class NPCControl : MonoBehaviour {
	public GameObject Speak;
	public ParticleSystem _Ps;
	// Use this for initialization
	void Awake () {
		_Ps = GameObject.FindGameObjectWithTag("Fx").GetComponent<ParticleSystem>();
	}

	public void Godie()
	{
		GetComponent<SpriteRenderer>().enabled=false;
		if (Speak !=null) {
			Speak.SetActive (false);
		}
		_Ps.transform.position = gameObject.transform.position;
		_Ps.Play ();
		Destroy (this);
	}
}
