/*
 * Each test builds a few objects with the Scenes helpers and drives the stub host by Frame or Run.
 * It then checks what the hazard, timer and projector scripts changed: lights, sprites, particle
 * counts, text and textures. Run rounds its seconds to whole 0.02 s frames, so 3.1 s is 155
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HazardTests : World
{
	/// <summary>
	/// The 2×2 trigger is centred at the origin, so a body placed there overlaps it, and one at x 5
	/// or x 9 does not.
	/// </summary>
	static T Trigger<T>(string name) where T : MonoBehaviour, new()
	{
		var t = Scenes.Add<T>(name);
		Scenes.Box(t.gameObject, 2, 2, true);
		return t;
	}

	[Fact]
	public void FlashLightSparesThePlayerOnATransferOnly()
	{
		var flash = Trigger<FlashLight>("FlashLight");
		flash.ac = flash.gameObject.AddComponent<AudioSource>();
		flash._light = flash.gameObject.AddComponent<Light>();
		flash._light.enabled = false;
		var player = Scenes.MakePlayer(0, 0);
		Host.Frame();
		// The first frame sends OnTriggerEnter. At x 5 the player is outside the box, so the
		// second frame sends OnTriggerExit.
		player.transform.position = new Vector3(5, 0, 0);
		Host.Frame();
		Assert.True(flash.ac.isPlaying);
		Host.Run(3.1f);
		Assert.True(flash._light.enabled);
		Host.Run(0.15f);
		Assert.False(flash._light.enabled);
		Host.Run(0.1f);
		Assert.True(flash._light.enabled);
		Host.Run(0.2f);
		Assert.False(flash._light.enabled);
		Assert.True(player._SpriteRenderer.enabled);
		player.IsOnTransfer = false;
		Host.Run(9.5f);
		Assert.True(player._SpriteRenderer.enabled);
		Host.Run(13);
		Assert.False(player._SpriteRenderer.enabled);
	}

	[Fact]
	public void KillMachineKillsEverySecondPlayerOrNpc()
	{
		Scenes.Make("Fx", 0, 0, "Fx").AddComponent<ParticleSystem>();
		var machine = Trigger<KillMachineControl>("KillMachine");
		var ps = Scenes.Add<ParticleSystem>("Particles");
		var projector = Scenes.Add<Projector>("Projector");
		ps.transform.SetParent(machine.transform);
		projector.transform.SetParent(machine.transform);
		projector.enabled = false;
		var player = Scenes.MakePlayer(9, 0);
		GameObject a = Scenes.MakeNpc("Npc", 9, 0), b = Scenes.MakeNpc("Npc", 9, 0), c = Scenes.MakeNpc("Npc", 9, 0);
		// Each pass moves one more object onto the box and runs a frame, so they enter in the
		// order a, player, b, c; those already there keep getting OnTriggerStay.
		foreach (var g in new[] { a, player.gameObject, b, c })
		{
			g.transform.position = Vector3.zero;
			Host.Frame();
		}
		// The expected result is that the second and fourth to enter die, with 2 particles emitted
		// in all.
		Assert.False(player._SpriteRenderer.enabled);
		Assert.True(a.GetComponent<SpriteRenderer>().enabled && b.GetComponent<SpriteRenderer>().enabled);
		Assert.False(c.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(2, ps.particleCount);
		Assert.True(projector.enabled);
		Host.Run(0.3f);
		Assert.False(projector.enabled);
	}

	[Fact]
	public void NpcDiesIntoTheSharedEffect()
	{
		var fx = Scenes.Make("Fx", 0, 0, "Fx").AddComponent<ParticleSystem>();
		var npc = Scenes.MakeNpc("Npc", 4, 0);
		var control = npc.GetComponent<NPCControl>();
		control.Speak = Scenes.Make("Speak");
		Host.Frame();
		// Godie is called directly, after one frame has run Awake and Start.
		control.Godie();
		Host.Frame();
		Assert.False(npc.GetComponent<SpriteRenderer>().enabled);
		Assert.False(control.Speak.activeSelf);
		Assert.Equal(npc.transform.position, fx.transform.position);
		Assert.True(fx.isPlaying);
		Assert.Null(npc.GetComponent<NPCControl>());
		Assert.True(npc.activeInHierarchy);
	}

	[Fact]
	public void NpcSpeaksForThreeSeconds()
	{
		var speak = Trigger<NpcSpeak>("Npc");
		speak.SpeakText = Scenes.Make("Text");
		speak.SpeakText.SetActive(false);
		Scenes.MakePlayer(0, 0);
		// The player overlaps from the first frame; 145 frames are still within the speech, and 10
		// more pass 3 s.
		Host.Run(2.9f);
		Assert.True(speak.SpeakText.activeSelf);
		Host.Run(0.2f);
		Assert.False(speak.SpeakText.activeSelf);
	}

	[Fact]
	public void ScannerSwingsAndMarksWhereItsRayMeetsTheGround()
	{
		Scenes.Ground(0, 40);
		var scan = Scenes.Add<LightScan>("Scanner", 0, 2.5f);
		scan.SpaceRange = 2;
		scan.ScanSphere = Scenes.Make("Sphere");
		// With its world position kept, Point sits 1 unit below the scanner and swings with it.
		scan.Point = Scenes.Make("Point", 0, 1.5f).transform;
		scan.Point.SetParent(scan.transform);
		Host.Frame();
		Assert.Equal(Quaternion.Euler(new Vector3(0, 0, Mathf.Sin(Time.time) * 30)).z, scan.transform.rotation.z, 4);
		// The ground's top is at y -0.5, 3 below the scanner, so the first frame expects the
		// straight-down hit and a scale of 2 × 3² / 9 = 2.
		Assert.Equal(new Vector3(0, -0.5f, 0), scan.ScanSphere.transform.position);
		Assert.Equal(Vector3.one * 2, scan.ScanSphere.transform.localScale);
		// Scaling d so its drop is 3 gives where the swung ray meets the ground's top.
		Vector3 d = scan.Point.position - scan.transform.position, hit = scan.transform.position + d * (3 / -d.y);
		Host.Frame();
		Assert.Equal(hit, scan.ScanSphere.transform.position);
		Assert.Equal(Vector3.one * (2 * (hit - scan.transform.position).sqrMagnitude / 9), scan.ScanSphere.transform.localScale);
	}

	[Fact]
	public void ScanSpaceKillsThePlayerOffATransfer()
	{
		Trigger<ScanSpace>("ScanSpace");
		var player = Scenes.MakePlayer(0, 0);
		Host.Run(0.1f);
		Assert.True(player._SpriteRenderer.enabled);
		player.IsOnTransfer = false;
		Host.Frame();
		Assert.False(player._SpriteRenderer.enabled);
	}

	[Fact]
	public void StopSpaceStopsThePlayer()
	{
		Trigger<StopSpace>("StopSpace");
		var player = Scenes.MakePlayer(0, 0);
		player.GetComponentInChildren<Animator>().SetFloat("V", 3);
		Host.Frame();
		Assert.False(player.enabled);
		Assert.Equal(0, player.GetComponentInChildren<Animator>().GetFloat("V"));
	}

	[Fact]
	public void TimerCountsDownInMinutesAndSecondsThenKills()
	{
		Config.SetTwoLevelConfig(1, 1, 1, 3, 3);
		var text = Scenes.Add<Text>("Timer");
		text.gameObject.AddComponent<TimeControl>();
		var player = Scenes.MakePlayer(0, 0);
		Host.Frame();
		Assert.Equal("0:02", text.text);
		Host.Run(2);
		Assert.Equal("0:00", text.text);
		Assert.True(player._SpriteRenderer.enabled);
		Host.Run(1);
		Assert.False(player._SpriteRenderer.enabled);
	}

	[Fact]
	public void ProjectorCyclesItsFrames()
	{
		var animated = Scenes.Add<AnimatedProjector>("Projector");
		var projector = animated.gameObject.AddComponent<Projector>();
		// At 10 fps each texture lasts 0.1 s, which is 5 frames, and the fourth check expects the
		// cycle back at texture 0.
		animated.fps = 10;
		animated.frames = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
		Host.Frame();
		foreach (int i in new[] { 0, 1, 2, 0 })
		{
			Assert.Same(animated.frames[i], projector.material.GetTexture("_ShadowTex"));
			Host.Run(0.1f);
		}
	}
}
