/*
 * Counts down from Config's limit once per second, showing minutes and seconds starting at limit
 * minus one, and kills the player at zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimeControl : MonoBehaviour {

	Text text=null;
	int time = 90;
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		time = Config.GetLimitTime();
		StartCoroutine (timeGo ());
	}

	IEnumerator timeGo()
	{
		while (time>0) {
			time--;
			// Seconds are padded: 65 shows as 1:05.
			text.text = (time/60).ToString()+":"+(time%60).ToString("00");
			yield return new WaitForSeconds(1);
		}
		PlayerManager._Instance.Godie ();
	}

}
