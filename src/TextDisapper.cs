/*
 * Fades the Text in and then out using scene index 2's Config times, then loads build scene 3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextDisapper : MonoBehaviour {
	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		StartCoroutine (disapper());
	}

	IEnumerator disapper()
	{
		float a = 0;
		while (a<=1) {
			text.color = new Color(1,1,1,a);
			// With an in time of 3, alpha gains a third per second and passes 1 after 3 s.
			a+=1/Config.GetInTimeFromSceneIndex(2)*Time.deltaTime;
			yield return null;

		}
		while (a>=0) {
			text.color = new Color(1,1,1,a);
			a-=1/Config.GetOutTimeFromSceneIndex(2)*Time.deltaTime;
			yield return null;
			
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene (3);
	}
}
