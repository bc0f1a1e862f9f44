using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene 1 with no host builder and Config's default values.
public class World
{
	public World()
	{
		Host.OnLoad = null;
		Host.Load(1);
		for (int i = 0; i < 4; i++)
			Config.SetTime(i, 3, 3);
		Config.SetTwoLevelConfig(1, 1, 1, 3, 120);
		Config.SetFourLevelConfig(3, 3, 3, 3, 3, 3, 2, 3);
	}
}

public class SceneTests : World
{
	[Fact]
	public void LevelConfigsPushTheirInspectorValuesIntoConfig()
	{
		var one = Scenes.Add<LevelOneConfig>("One");
		one.inTime = 1; one.outTime = 2;
		var two = Scenes.Add<LevelTwoConfig>("Two");
		two.inTime = 3; two.outTime = 4; two.PlaneSpeed = 5; two.elevatorSpeed = 6; two.delayTime = 7; two.PlayerSpeed = 8; two.LimitTime = 9;
		var three = Scenes.Add<LevelThreeConfig>("Three");
		three.InTime = 10; three.OutTime = 11;
		var four = Scenes.Add<LevelFourConfig>("Four");
		four.LogoInTime = 12; four.LogoOutTime = 13; four.LogoStayTime = 14; four.ZimuInTime = 15; four.ZimuOutTime = 16; four.ZimuSpeed = 17; four.ZimuStayTime = 18; four.AnotherSpeed = 19;
		Host.Frame();
		Assert.Equal(new float[] { 1, 2, 3, 4, 10, 11 }, new[] { Config.GetInTimeFromSceneIndex(0), Config.GetOutTimeFromSceneIndex(0), Config.GetInTimeFromSceneIndex(1), Config.GetOutTimeFromSceneIndex(1), Config.GetInTimeFromSceneIndex(2), Config.GetOutTimeFromSceneIndex(2) });
		Assert.Equal(new float[] { 5, 6, 7, 8, 9 }, new[] { Config.GetPlaneSpeed(), Config.GetElevatorSpeed(), Config.GetDelayTime(), Config.GetPlayerSpeed(), Config.GetLimitTime() });
		Assert.Equal(new float[] { 12, 13, 14, 15, 16, 17, 18, 19 }, new[] { Config.GetLogoInTime(), Config.GetLogoOutTime(), Config.GetLogoStayTime(), Config.GetZimuInTime(), Config.GetZimuOutTime(), Config.GetZimuSpeed(), Config.GetZimuStayTime(), Config.GetAnotherSpeed() });
		Config.SetTime(3, 20, 21);
		Config.SetTime(4, 22, 23);
		Assert.Equal(new float[] { 20, 21, -1, -1 }, new[] { Config.GetInTimeFromSceneIndex(3), Config.GetOutTimeFromSceneIndex(3), Config.GetInTimeFromSceneIndex(4), Config.GetOutTimeFromSceneIndex(4) });
	}

	[Fact]
	public void PlaythroughGoesFromTheMenuBackToTheMenu()
	{
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, Scenes.Play(300));
	}
}
