/*
 * Writes the scene index 1 fade times and the level two settings into Config during Awake, before
 * Start methods such as PlayerManager's read them.
 */
using UnityEngine;

public class LevelTwoConfig : MonoBehaviour {

	public float inTime = 3f,outTime = 3f;
	public float PlaneSpeed= 1f;
	public float elevatorSpeed = 1f;
	public float delayTime = 1f;
	public float PlayerSpeed = 3f;
	public int LimitTime=120;

	void Awake(){
		Config.SetTime(1,inTime,outTime);
		Config.SetTwoLevelConfig(PlaneSpeed,elevatorSpeed,delayTime,PlayerSpeed,LimitTime);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
