/*
 * Static store of per-scene fade times and level settings that are shared across scenes. The
 * Level*Config components write into it in Awake, and other scripts read the values through
 * getters when they need them. Scene times are keyed by index 0 to 3; any other index reads back
 * as -1, which Mask treats as an error. The values are static, so a scene with no config component
 * reads whatever was last set, or the defaults.
 */
using UnityEngine;

public static class Config
{
	//1:LevelOne  2:LevelTwo  3:LevelThree  4:LevelFour
	static float OneSceneIn=3f,OneSceneOut=3f;
	static float TwoSceneIn=3f,TwoSceneOut=3f;
	static float ThreeSceneIn=3f,ThreeSceneOut=3f;
	static float FourSceneIn=3f,FourSceneOut=3f;

	/// <summary>
	/// Indices outside 0 to 3 fall through the switch and change nothing.
	/// </summary>
	public static void SetTime(int SceneIndex,float SceneIn,float SceneOut)
	{
		switch (SceneIndex) 
		{
		case 0: OneSceneIn=SceneIn; OneSceneOut=SceneOut; break;
		case 1: TwoSceneIn=SceneIn; TwoSceneOut=SceneOut; break;
		case 2: ThreeSceneIn=SceneIn; ThreeSceneOut=SceneOut; break;
		case 3: FourSceneIn=SceneIn; FourSceneOut=SceneOut; break;
		}
	}

	//0 1 2 3
	public static float GetInTimeFromSceneIndex(int SceneIndex)
	{
		// Returns -1 for any index outside 0 to 3, and callers compare against -1 to detect that
		// case.
		switch (SceneIndex) 
		{
		case 0:return OneSceneIn;
		case 1:return TwoSceneIn;
		case 2:return ThreeSceneIn;
		case 3:return FourSceneIn;
		default:return -1f;
		}
	}

	/// <summary>
	/// Looks up out times the same way as the in-time lookup, with the same -1 sentinel.
	/// </summary>
	public static float GetOutTimeFromSceneIndex(int SceneIndex)
	{
		switch (SceneIndex) 
		{
		case 0:return OneSceneOut;
		case 1:return TwoSceneOut;
		case 2:return ThreeSceneOut;
		case 3:return FourSceneOut;
		default:return -1f;
		}
	}

	/// <summary>
	/// Level two settings; the defaults hold until SetTwoLevelConfig runs.
	/// </summary>
	static float PlaneSpeed = 1f;
	static float elevatorSpeed= 1f;
	static float delayTime = 1f;
	static float PlayerSpeed=3f;
	static int LimitTime = 120;

	public static void SetTwoLevelConfig(float _PlaneSpeed,float _elevatorSpeed,float _delayTime,float _PlayerSpeed,int _LimitTime)
	{
		PlaneSpeed = _PlaneSpeed;
		elevatorSpeed = _elevatorSpeed;
		delayTime = _delayTime;
		PlayerSpeed = _PlayerSpeed;
		LimitTime = _LimitTime;
	}

	public static float GetPlaneSpeed()
	{
		return PlaneSpeed;
	}
	public static float GetElevatorSpeed()
	{
		return elevatorSpeed;
	}
	public static float GetDelayTime()
	{
		return delayTime;
	}
	public static float GetPlayerSpeed()
	{
		return PlayerSpeed;
	}
	public static int GetLimitTime()
	{
		return LimitTime;
	}

	/// <summary>
	/// Level four settings, all set together through SetFourLevelConfig and read by Move.
	/// </summary>
	static float LogoInTime = 3f;
	static float LogoOutTime = 3f;
	static float LogoStayTime=3f;
	static float ZimuInTime=3f;
	static float ZimuOutTime=3f;
	static float ZimuSpeed=3f;
	static float ZimuStayTime=2;
	static float AnotherSpeed=3;

	public static void SetFourLevelConfig(float _LogoInTime,float _LogoOutTime,float _LogoStayTime,float _ZimuInTime,float _ZimuOutTime,float _ZimuSpeed,float _ZimuStayTime,float _AnotherSpeed)
	{
		LogoInTime = _LogoInTime;
		LogoOutTime = _LogoOutTime;
		LogoStayTime = _LogoStayTime;
		ZimuInTime = _ZimuInTime;
		ZimuOutTime = _ZimuOutTime;
		ZimuSpeed = _ZimuSpeed;
		ZimuStayTime = _ZimuStayTime;
		AnotherSpeed = _AnotherSpeed;
	}

	public static float GetLogoInTime()
	{
		return LogoInTime;
	}
	public static float GetLogoOutTime()
	{
		return LogoOutTime;
	}
	public static float GetLogoStayTime()
	{
		return LogoStayTime;
	}
	public static float GetZimuInTime ()
	{
		return ZimuInTime;
	}
	public static float GetZimuOutTime ()
	{
		return ZimuOutTime;
	}
	public static float GetZimuSpeed ()
	{
		return ZimuSpeed;
	}
	public static float GetZimuStayTime ()
	{
		return ZimuStayTime;
	}
	public static float GetAnotherSpeed ()
	{
		return AnotherSpeed;
	}
}
