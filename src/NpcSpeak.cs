/*
 * Any collider that enters shows SpeakText, which hides again after 3 seconds.
 */
using UnityEngine;

public class NpcSpeak : MonoBehaviour {
	public GameObject SpeakText;
	void OnTriggerEnter(Collider other){
		Speak ();
	}

	void Speak()
	{
		SpeakText.SetActive (true);
		Invoke ("EndSpeak",3);
	}

	void EndSpeak()
	{
		SpeakText.SetActive (false);
	}
}
