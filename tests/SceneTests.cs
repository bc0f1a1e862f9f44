/*
 * Sets up the shared test base class and the tests for config, menu, mask, text and ending scenes.
 * World routes Console.Error into Errors, clears Host.OnLoad, loads scene 1 and resets every
 * Config value, so each test sees the same starting state. Its helpers load and build scenes, tap
 * keys and place a grounded player. Parallel runs are disabled because Console.SetError, Input,
 * Host and Config are shared process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene 1 with no host builder and Config's default values.
public class World
{
	/// <summary>
	/// Collects everything written to Console.Error, so tests can count "Time == -1" messages or
	/// require no output at all.
	/// </summary>
	protected StringWriter Errors = new StringWriter();

	public World()
	{
		Console.SetError(Errors);
		Host.OnLoad = null;
		Host.Load(1);
		// Scenes 0 to 3 each get in and out times of 3 s; index 4 is not stored.
		for (int i = 0; i < 4; i++)
			Config.SetTime(i, 3, 3);
		Config.SetTwoLevelConfig(1, 1, 1, 3, 120);
		Config.SetFourLevelConfig(3, 3, 3, 3, 3, 3, 2, 3);
	}

	protected static void Load(int scene)
	{
		Host.Load(scene);
		// Scenes.Build fills the newly loaded scene with the objects that scene's tests look up.
		Scenes.Build(scene);
	}

	protected static void Tap(KeyCode key)
	{
		// The key is down for exactly one frame and released afterward, so later frames see it up.
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
	}

	protected static PlayerManager PlayerOnGround(float x)
	{
		Scenes.Ground(0, 100);
		var player = Scenes.MakePlayer(x, 1);
		// IsOnTransfer is cleared so the player starts free, and one frame lets it land at y -0.1.
		player.IsOnTransfer = false;
		Host.Frame();
		return player;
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
		// One frame copies each config component's inspector values into Config.
		Host.Frame();
		Assert.Equal(new float[] { 1, 2, 3, 4, 10, 11 }, new[] { Config.GetInTimeFromSceneIndex(0), Config.GetOutTimeFromSceneIndex(0), Config.GetInTimeFromSceneIndex(1), Config.GetOutTimeFromSceneIndex(1), Config.GetInTimeFromSceneIndex(2), Config.GetOutTimeFromSceneIndex(2) });
		Assert.Equal(new float[] { 5, 6, 7, 8, 9 }, new[] { Config.GetPlaneSpeed(), Config.GetElevatorSpeed(), Config.GetDelayTime(), Config.GetPlayerSpeed(), Config.GetLimitTime() });
		Assert.Equal(new float[] { 12, 13, 14, 15, 16, 17, 18, 19 }, new[] { Config.GetLogoInTime(), Config.GetLogoOutTime(), Config.GetLogoStayTime(), Config.GetZimuInTime(), Config.GetZimuOutTime(), Config.GetZimuSpeed(), Config.GetZimuStayTime(), Config.GetAnotherSpeed() });
		Config.SetTime(3, 20, 21);
		Config.SetTime(4, 22, 23);
		// Index 3 is stored, while index 4 is ignored and reads back -1.
		Assert.Equal(new float[] { 20, 21, -1, -1 }, new[] { Config.GetInTimeFromSceneIndex(3), Config.GetOutTimeFromSceneIndex(3), Config.GetInTimeFromSceneIndex(4), Config.GetOutTimeFromSceneIndex(4) });
	}

	[Fact]
	public void PlaythroughGoesFromTheMenuBackToTheMenu()
	{
		// Play returns the loaded build indices in order, going from the menu through scenes 1 to
		// 3 and back to 0.
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, Scenes.Play(300));
	}

	[Fact]
	public void MaskFadesInAndOutThenCallsBack()
	{
		// With in-time 1, the mask is half clear at 0.5 s and fully clear by 1.1 s. Black then
		// takes out-time 2, calling backFunc between 1.9 and 2.1 s.
		Config.SetTime(1, 1, 2);
		var mask = Scenes.Add<Mask>("Mask");
		var image = mask.GetComponent<Image>();
		bool called = false;
		Host.Run(0.5f);
		Assert.InRange(image.color.a, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal(0, image.color.a);
		mask.backFunc = () => called = true;
		mask.Black();
		Host.Run(1.9f);
		Assert.False(called);
		Host.Run(0.2f);
		Assert.True(called);
		Assert.Equal(1, image.color.a);
		mask.Black(0.5f);
		Host.Frame();
		Assert.True(image.color.a < 0.1f);
		called = false;
		// A zero duration calls back at once, without waiting for a frame.
		mask.Black(0);
		Assert.True(called);
		// A second Mask does not replace the first instance.
		Scenes.Add<Mask>("Other");
		Host.Frame();
		Assert.Same(mask, mask.GetInstance());
		Assert.Same(mask, Mask._Instance);
	}

	[Fact]
	public void MaskOfAnUnknownSceneOnlyLogs()
	{
		// Scene 7 has no stored times, so the start, Black() and Black(-1) each log "Time == -1",
		// giving 3 messages; the mask stays opaque and never calls back.
		Host.Load(7);
		var mask = Scenes.Add<Mask>("Mask");
		mask.backFunc = () => Assert.Fail("called back");
		Host.Frame();
		mask.Black();
		mask.Black(-1);
		Host.Run(1);
		Assert.Equal(3, Errors.ToString().Split("Time == -1").Length - 1);
		Assert.Equal(1, mask.GetComponent<Image>().color.a);
	}

	[Fact]
	public void PlayButtonFadesOutThenLoadsTheLevel()
	{
		Load(0);
		// After the menu's 3.2 s intro, the default 3 s fade keeps scene 0 active at 2.9 s and
		// loads scene 1 by 3.1 s.
		Host.Run(3.2f);
		Scenes.Menu.PlayButton();
		Host.Run(2.9f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Host.Run(0.2f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void TextFadesInAndOutThenLoadsTheEnding()
	{
		Load(2);
		var text = UnityEngine.Object.FindObjectsOfType<Text>()[0];
		// With in and out times of 3, alpha is 0.5 at 1.5 s and again at 4.5 s, which is 1.5 s
		// into the fade out. The ending loads just after 6 s.
		Host.Run(1.5f);
		Assert.InRange(text.color.a, 0.45f, 0.55f);
		Host.Run(3);
		Assert.InRange(text.color.a, 0.45f, 0.55f);
		Host.Run(1.4f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Host.Run(0.2f);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void EndingWalksShowsLogoAndCreditsThenLoadsTheMenu()
	{
		Load(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Host.Run(1.2f);
		Input.SetKey(KeyCode.RightArrow, false);
		var another = Scenes.Another;
		Assert.Equal(5, another.GetComponentInChildren<Animator>().GetFloat("V"));
		// By 6 s the walker has stopped and the logo is opaque; by 18 s the credits are fully
		// shown and have scrolled to the top.
		Host.Run(4.8f);
		Assert.Equal(0, another.GetComponentInChildren<Animator>().GetFloat("V"));
		Assert.Equal(1, another.Logo.color.a);
		Host.Run(12);
		Assert.True(another.Zimu.GetComponent<Image>().color.a >= 1);
		Assert.True(another.bottom.position.y >= another.top.position.y);
		// At 23 s the menu is loaded, the player's sound has faded out, and nothing was logged to
		// Console.Error.
		Host.Run(5);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.True(Scenes.Player.ac[0].volume < 0.01f);
		Assert.Equal("", Errors.ToString());
	}
}
