/*
 * Stores its fade times as scene index 2 in Config during Awake.
 */
using UnityEngine;

public class LevelThreeConfig : MonoBehaviour {

	public float InTime=3f, OutTime=3f;

	void Awake ()
	{
		Config.SetTime(2,InTime,OutTime);
	}
}
