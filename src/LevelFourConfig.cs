/*
 * Pushes its inspector values into Config during Awake, so Move reads these settings when it plays
 * later in the scene.
 */
using UnityEngine;

public class LevelFourConfig : MonoBehaviour {

	public float LogoInTime = 3f;
	public float LogoOutTime = 3f;
	public float LogoStayTime=3f;
	public float ZimuInTime=3f;
	public float ZimuOutTime=3f;
	public float ZimuSpeed=3f;
	public float ZimuStayTime=2;
	public float AnotherSpeed=3;

	void Awake(){
		Config.SetFourLevelConfig(LogoInTime,LogoOutTime,LogoStayTime,ZimuInTime,ZimuOutTime,ZimuSpeed,ZimuStayTime,AnotherSpeed);
	}
}
