// The host's part, which the engine plays in the real game: builds each scene's objects with their
// inspector fields, runs the frames and presses the player's keys. Art is left blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The static fields hold objects of the scene built last. Play's load callback reads them after
/// Host.Load has already ended those objects, so they give the last positions and text that scene
/// reached.
/// </summary>
public static class Scenes
{
	public static LoadSenceManager Menu;
	public static PlayerManager Player;
	public static Text Timer;
	public static CameraFollow Camera;
	public static Move Another;

	public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	public static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
	{
		return Make(name, x, y).AddComponent<T>();
	}

	public static BoxCollider Box(GameObject g, float width, float height, bool trigger)
	{
		var box = g.AddComponent<BoxCollider>();
		// Triggers get depth 2 and solid boxes 0.5. The stub's overlap test also checks z, so a
		// trigger at z 0 spans -1 to 1 and takes in a body at the same z.
		box.size = new Vector3(width, height, trigger ? 2 : 0.5f);
		box.isTrigger = trigger;
		return box;
	}

	// The ground lies on the Transfer layer, 4 units deep so that rays at z -0.8 find it.
	public static GameObject Ground(float x, float width)
	{
		var g = Make("Ground", x, -1, "Ground");
		// The stub gives the first unknown layer name 8: five built-in names, plus 3.
		g.layer = LayerMask.NameToLayer("Transfer");
		Box(g, width, 1, false).size += new Vector3(0, 0, 3.5f);
		return g;
	}

	public static PlayerManager MakePlayer(float x, float y)
	{
		var g = Make("Player", x, y, "Player");
		// The Rigidbody matters because the stub reports a trigger overlap only when one of the
		// pair has a body, and the bare trigger boxes built here have none.
		g.AddComponent<Rigidbody>();
		Box(g, 0.5f, 0.8f, false);
		var player = g.AddComponent<PlayerManager>();
		player._Transform = g.transform;
		player._SpriteRenderer = g.AddComponent<SpriteRenderer>();
		player.ac = new[] { g.AddComponent<AudioSource>(), g.AddComponent<AudioSource>() };
		player._Ps = g.AddComponent<ParticleSystem>();
		player._Shower = Add<ParticleSystem>("Shower");
		// SetParent keeps the world position, so the Body animator sits at the player's spot with
		// local position zero, where GetComponentInChildren finds it.
		Add<Animator>("Body", x, y).transform.SetParent(g.transform);
		return player;
	}

	public static GameObject MakeNpc(string name, float x, float y)
	{
		var g = Make(name, x, y, "NPC");
		g.AddComponent<Rigidbody>();
		Box(g, 1, 0.5f, false);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<NPCControl>();
		return g;
	}

	public static void Build(int index)
	{
		if (index == 0)
		{
			Add<LevelOneConfig>("Config");
			Add<Mask>("Mask");
			Menu = Add<LoadSenceManager>("Menu");
		}
		if (index == 1)
			Level();
		if (index == 2)
		{
			Add<LevelThreeConfig>("Config");
			Add<Text>("Text").gameObject.AddComponent<TextDisapper>();
		}
		if (index == 3)
			Ending();
	}

	static void Level()
	{
		Add<LevelTwoConfig>("Config");
		Add<Mask>("Mask");
		Make("Fx", 0, 0, "Fx").AddComponent<ParticleSystem>();
		Ground(5, 40);
		Add<PathManager>("Path").Path = new[] { Make("P0"), Make("P1", 20) };
		var prefab = MakeNpc("Npc", 0, 0);
		var npc = MakeNpc("Npc", 0, 0);
		// Each NPC's TransferCube points at its own object. The stub's Instantiate remaps such
		// references, so a copy of the prefab points at the copy.
		foreach (var g in new[] { prefab, npc })
			g.AddComponent<TransferCube>().people = g;
		// Because the prefab is inactive, it gets no Awake or Update and no tag or type search
		// finds it. It is only handed to the TransferManager through transPlane.
		prefab.SetActive(false);
		var transfers = Add<TransferManager>("Transfers");
		transfers.transPlane = new[] { prefab };
		transfers.lastestNPC = npc;
		Player = MakePlayer(-0.5f, 0.75f);
		// Parenting keeps the world position, so the player sits at local (-0.5, 0.75) on the live
		// NPC and moves with it.
		Player.transform.SetParent(npc.transform);
		Timer = Add<Text>("Timer");
		Timer.gameObject.AddComponent<TimeControl>();
		var flash = Add<FlashLight>("FlashLight", 0, 0.5f);
		flash.ac = flash.gameObject.AddComponent<AudioSource>();
		flash._light = flash.gameObject.AddComponent<Light>();
		flash._light.enabled = false;
		// This trigger spans x -1.5 to 1.5 and y -1 to 2. The player's box (x -0.75 to -0.25, y
		// 0.35 to 1.15) starts inside it, so the first physics step reports an enter.
		Box(flash.gameObject, 3, 3, true);
		var lift = Add<Elevator>("Elevator", 6, 0);
		Box(lift.gameObject, 2, 2, true);
		lift.Point = Make("Point", 6, 10).transform;
		lift.ac = lift.gameObject.AddComponent<AudioSource>();
		lift.Timer = Timer.gameObject;
		lift._FlashLight = flash;
		Camera = Add<CameraFollow>("Camera");
		Camera.Target = Player.transform;
		Camera.leftLimit = Make("LeftLimit", -10).transform;
		Camera.rightLimit = Make("RightLimit", 4).transform;
	}

	static void Ending()
	{
		Add<LevelFourConfig>("Config");
		Add<Mask>("Mask");
		Ground(0, 40);
		Player = MakePlayer(0, -0.1f);
		Player.IsOnTransfer = false;
		// StopSpace and TriggerSpace both span x 2.5 to 3.5, so a player walking right from x 0
		// reaches both on the same step.
		Box(Add<StopSpace>("StopSpace", 3).gameObject, 1, 2, true);
		var trigger = Add<TriggerSpace>("TriggerSpace", 3);
		Box(trigger.gameObject, 1, 2, true);
		Another = Add<Move>("Another", 5);
		trigger.Another = Another.gameObject;
		Another.End = new Vector3(8, 0, 0);
		Add<Animator>("AnotherBody", 5).transform.SetParent(Another.transform);
		Another.Logo = Add<SpriteRenderer>("Logo");
		Another.Zimu = Add<Image>("Zimu", 0, -10).gameObject;
		Another.bottom = Make("Bottom", 0, -15).transform;
		Another.bottom.SetParent(Another.Zimu.transform);
		Another.top = Make("Top", 0, 5).transform;
	}

	// Plays from the menu back to the menu, or until cap seconds have passed; gives the scenes in order.
	public static List<int> Play(float cap)
	{
		// frames counts frames since the last load, because OnLoad sets it back to 0; the key
		// presses below are timed by it.
		var scenes = new List<int>();
		int frames = 0;
		float end = Time.time + cap;
		Host.OnLoad = index =>
		{
			if (scenes.Count > 0 && scenes[scenes.Count - 1] == 1)
				Console.WriteLine("  the elevator leaves him at {0}; the timer reads {1}; the camera stopped at x = {2}", Player.transform.position, Timer.text, Camera.transform.position.x);
			if (index == 0 && scenes.Count > 0)
				Console.WriteLine("  the player stopped at {0}, Another walked to {1}, the credits rose to {2}", Player.transform.position, Another.transform.position, Another.Zimu.transform.position);
			Console.WriteLine("scene {0} at {1:F2} s", index, Time.time);
			// Keys are released on every load so that a key held in one scene does not carry into
			// the next.
			Input.SetKey(KeyCode.DownArrow, false);
			Input.SetKey(KeyCode.RightArrow, false);
			scenes.Add(index);
			frames = 0;
			Build(index);
		};
		Host.Load(0);
		while (Time.time < end && !(scenes.Count > 1 && scenes[scenes.Count - 1] == 0))
		{
			// Host.scene changes only in Host.Load, which Frame runs at its end, so this is the
			// scene whose objects the next frame updates.
			int scene = SceneManager.GetActiveScene().buildIndex;
			// 160 frames of 0.02 s means the play button is pressed 3.2 s after the menu loads.
			if (scene == 0 && frames == 160)
				Menu.PlayButton();
			if (scene == 1 && frames == 25)
				Input.SetKey(KeyCode.DownArrow, true);
			if (scene == 1 && frames == 26)
			{
				Console.WriteLine("  he steps down onto the ground at {0}", Player.transform.position);
				Input.SetKey(KeyCode.DownArrow, false);
				Input.SetKey(KeyCode.RightArrow, true);
			}
			if (scene == 3 && frames == 1)
				Input.SetKey(KeyCode.RightArrow, true);
			frames++;
			Host.Frame();
		}
		Host.OnLoad = null;
		return scenes;
	}
}
