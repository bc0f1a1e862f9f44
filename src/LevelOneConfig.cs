/*
 * Stores its fade times as scene index 0 in Config during Awake.
 */
using UnityEngine;

public class LevelOneConfig : MonoBehaviour {

	public float inTime=3f,outTime=3f;

	void Awake(){
		Config.SetTime(0,inTime,outTime);
	}
}
