/*
 * Tests for the level scene. Each test builds a small scene with the Scenes helpers, holds or taps
 * keys through Input.SetKey, and advances time with Host.Frame or Host.Run. It then checks
 * positions, parenting, flags, sounds and scene loads. Because every test inherits the World
 * constructor, each one starts from a fresh scene 1 with the same Config values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : World
{
	[Fact]
	public void PlayerWalksAboveTheGroundAndStopsWithoutAKey()
	{
		var player = PlayerOnGround(0);
		// PlayerOnGround creates the player at height 1, and one frame settles it onto the ground
		// at y -0.1.
		Assert.Equal(new Vector3(0, -0.1f, 0), player.transform.position);
		Input.SetKey(KeyCode.LeftArrow, true);
		Host.Run(1);
		Input.SetKey(KeyCode.LeftArrow, false);
		// One second of held left arrow moves the player about 3 units left, so the range -3.1 to
		// -2.8 allows for frame timing.
		Assert.InRange(player.transform.position.x, -3.1f, -2.8f);
		// Walking left flips the sprite, plays ac[1] and sets the Animator float "V" to the
		// current speed.
		Assert.True(player._SpriteRenderer.flipX);
		Assert.True(player.ac[1].isPlaying);
		Assert.InRange(player.GetComponentInChildren<Animator>().GetFloat("V"), 2.8f, 3);
		// A single right-arrow frame turns the sprite back, and the next frame with no key leaves
		// zero velocity, so the player stops without sliding.
		Tap(KeyCode.RightArrow);
		Assert.False(player._SpriteRenderer.flipX);
		Host.Frame();
		Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void PlayerDropsOnlyOntoGround()
	{
		var ground = Scenes.Ground(0, 10);
		// While no object is tagged "Ground", pressing down keeps the player on the cart; after
		// tagging, the same key unparents it and drops it to y -0.1 with z -0.8.
		ground.tag = "Untagged";
		var cart = Scenes.Make("Cart", 0, 1);
		var player = Scenes.MakePlayer(0, 1.5f);
		player.transform.SetParent(cart.transform);
		Host.Frame();
		Tap(KeyCode.DownArrow);
		Assert.True(player.IsOnTransfer);
		ground.tag = "Ground";
		Tap(KeyCode.DownArrow);
		Assert.False(player.IsOnTransfer);
		Assert.Null(player.transform.parent);
		Assert.Equal(new Vector3(0, -0.1f, -0.8f), player.transform.position);
	}

	[Fact]
	public void PlayerBoardsTheNearestPlatformAndRidesIt()
	{
		// The NPC at x 2 is 0.5 away from the player at 1.5, while the cart at -40 is far off, so
		// the first up press boards the NPC.
		var npc = Scenes.Make("Npc(Clone)", 2, 0, "NPC");
		var cart = Scenes.Make("Cart", -40, 0);
		Scenes.Add<TransferManager>("Transfers").lastestNPC = cart;
		var player = PlayerOnGround(1.5f);
		Tap(KeyCode.UpArrow);
		Assert.Same(npc.transform, player.transform.parent);
		Assert.Equal(new Vector3(1.5f, 0.75f, 0), player.transform.position);
		// The player is a child of the NPC, so moving the NPC one unit right moves the player from
		// 1.5 to 2.5.
		npc.transform.position += Vector3.right;
		Assert.Equal(new Vector3(2.5f, 0.75f, 0), player.transform.position);
		// The player is detached by hand and placed 1 unit from the cart, so the second up press
		// picks the cart.
		player.transform.parent = null;
		player.transform.position = new Vector3(-39, 0, 0);
		player.IsOnTransfer = false;
		Tap(KeyCode.UpArrow);
		Assert.Same(cart.transform, player.transform.parent);
		Assert.Equal(new Vector3(-40.5f, -0.2f, 0), player.transform.position);
	}

	[Fact]
	public void PlayerDiesAndTheLevelReloads()
	{
		int loaded = -1;
		// loaded records the scene index passed to Host.OnLoad, and -1 means no load has happened
		// yet.
		Host.OnLoad = index => loaded = index;
		var player = PlayerOnGround(0);
		player.Godie();
		Assert.False(player._SpriteRenderer.enabled);
		Assert.Equal(1, player._Ps.particleCount);
		Assert.True(player._Shower.isPlaying);
		Assert.Equal(player.transform.position, player._Shower.transform.position);
		Assert.True(player.ac[0].isPlaying);
		Assert.False(player.GetComponent<Collider>().enabled);
		// Held right arrow does not move the dead player, and the reload of scene 1 arrives
		// between 0.9 and 1.1 seconds after death.
		Input.SetKey(KeyCode.RightArrow, true);
		Host.Run(0.9f);
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.Equal(new Vector3(0, -0.1f, 0), player.transform.position);
		Assert.Equal(-1, loaded);
		Host.Run(0.2f);
		Assert.Equal(1, loaded);
	}

	[Fact]
	public void TransferManagerFillsTheRowAndFindsTheNearest()
	{
		var prefab = Scenes.Make("Npc", 0, 0, "NPC");
		// The prefab stays inactive, and the manager fills cubeList with clones named
		// "Npc(Clone)", so after one second lastestNPC is entry 0 and entry 16 sits at x -30.
		prefab.SetActive(false);
		var transfers = Scenes.Add<TransferManager>("Transfers");
		transfers.transPlane = new[] { prefab };
		transfers.lastestNPC = Scenes.Make("First", 0, 0, "NPC");
		Host.Run(1);
		var list = transfers.cubeList;
		Assert.Equal(17, list.Count);
		Assert.Same(transfers.lastestNPC, list[0]);
		Assert.Equal(new Vector3(-30, 0, 0), list[16].transform.position);
		Assert.Equal("Npc(Clone)", list[16].name);
		Assert.Equal(2, transfers.GetAroundPlaneIndex(-3));
		Assert.Same(list[2], transfers.GetAroundPlane(new Vector3(-3, 5, 0)));
		// DePlane removes the entry from cubeList, taking the count from 17 to 16.
		transfers.DePlane(list[2]);
		Assert.Equal(16, list.Count);
		Assert.Equal(new[] { 1, 2, 1, 2, 0, 0 }, new[] { transfers.NPCList[10], transfers.NPCList[15], transfers.NPCList[90], transfers.NPCList[95], transfers.NPCList[11], transfers.NPCList[0] });
	}

	[Fact]
	public void TransferCubeFollowsThePathTiltedToTheSlope()
	{
		// Plane speed 4 along the 45-degree rise from (0,0) to (4,4) gives x ≈ 4/√2 ≈ 2.83 after 1
		// s. The path is about 11.3 long, about 2.8 s at that speed, so after 4 s the NPC rests on
		// the last point.
		Config.SetTwoLevelConfig(4, 1, 1, 3, 120);
		Scenes.Add<PathManager>("Path").Path = new[] { Scenes.Make("P0"), Scenes.Make("P1", 4, 4), Scenes.Make("P2", 8, 0) };
		var npc = Scenes.MakeNpc("Npc", 0, 0);
		npc.AddComponent<TransferCube>().people = npc;
		Host.Run(1);
		Assert.InRange(npc.transform.position.x, 2.7f, 2.9f);
		// Climbing tilts the rotation z positive and descending tilts it negative.
		Assert.True(npc.transform.rotation.z > 0.3f);
		Host.Run(1);
		Assert.True(npc.transform.rotation.z < -0.3f);
		Host.Run(2);
		Assert.Equal(new Vector3(8, 0, 0), npc.transform.position);
	}

	[Fact]
	public void PathManagerStepsBothWaysAndStopsAtTheEnds()
	{
		var path = Scenes.Add<PathManager>("Path");
		path.Path = new[] { Scenes.Make("P0"), Scenes.Make("P1", 10), Scenes.Make("P2", 20) };
		Host.Frame();
		Assert.Equal(new Vector3(10, 0, 0), path.GetPoint(1));
		// An index past the last point returns -Vector3.one.
		Assert.Equal(-Vector3.one, path.GetPoint(3));
		float distance;
		Assert.Equal(1, path.GetPointIndex(0, new Vector3(8, 0, 0), true, out distance));
		// The distance of 4 equals the square of the 2-unit gap from x 8 to the point at x 10.
		Assert.Equal(4, distance);
		Assert.Equal(0, path.GetPointIndex(0, new Vector3(5, 0, 0), true, out distance));
		Assert.Equal(1, path.GetPointIndex(2, new Vector3(12, 0, 0), false, out distance));
		Assert.Equal(2, path.GetPointIndex(2, new Vector3(12, 0, 0), true, out distance));
		Assert.Equal(0, distance);
		Assert.Equal(0, path.GetPointIndex(0, new Vector3(1, 0, 0), false, out distance));
		Assert.Equal(0, distance);
		Assert.Equal(new Vector3(3, 0, 0), path.GetNextPoint(0, new Vector3(1, 0, 0), true, 4));
		Assert.Equal(new Vector3(4, 0, 0), path.GetNextPoint(0, new Vector3(1, 0, 0), true, 25));
		Assert.Equal(new Vector3(8, 0, 0), path.GetNextPoint(1, new Vector3(10, 0, 0), false, 4));
		// At either end of the path, stepping further in that direction returns the current point.
		Assert.Equal(new Vector3(20, 0, 0), path.GetNextPoint(2, new Vector3(20, 0, 0), true, 4));
		Assert.Equal(new Vector3(0, 0, 0), path.GetNextPoint(0, new Vector3(0, 0, 0), false, 4));
	}

	[Fact]
	public void ElevatorCarriesThePlayerUpAndLoadsTheTextScene()
	{
		// After 0.5 s, a down tap and then 1.8 s of right arrow walk the player onto the elevator.
		// This disables the player, zeroes "V", hides the timer and starts the lift sound.
		Load(1);
		Host.Run(0.5f);
		Tap(KeyCode.DownArrow);
		Input.SetKey(KeyCode.RightArrow, true);
		Host.Run(1.8f);
		var lift = Object.FindObjectsOfType<Elevator>()[0];
		var player = Scenes.Player;
		Assert.Same(lift.transform, player.transform.parent);
		Assert.False(player.enabled);
		Assert.Equal(0, player.GetComponentInChildren<Animator>().GetFloat("V"));
		Assert.False(Scenes.Timer.gameObject.activeSelf);
		Assert.True(lift.ac.isPlaying);
		var npc = Scenes.MakeNpc("Npc", 6, 0);
		TransferManager._Instance.cubeList.Add(npc);
		float y = lift.transform.position.y;
		// During 2.1 s the lift rises 2 to 2.2 units and removes and deactivates the NPC that was
		// added to cubeList.
		Host.Run(2.1f);
		Assert.InRange(lift.transform.position.y - y, 2, 2.2f);
		Assert.DoesNotContain(npc, TransferManager._Instance.cubeList);
		Assert.False(npc.activeInHierarchy);
		// 1.5 s later the flashlight is off and the player's volume has faded, while scene 1 is
		// still active; scene 2 loads within the next 0.5 s.
		Host.Run(1.5f);
		Assert.False(Object.FindObjectsOfType<FlashLight>()[0]._light.enabled);
		Assert.InRange(player.ac[0].volume, 0, 0.5f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Host.Run(0.5f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void CameraFollowsTheTargetOnlyBetweenTheLimits()
	{
		var camera = Scenes.Add<CameraFollow>("Camera");
		var target = Scenes.Make("Target", 1, 2).transform;
		camera.Target = target;
		camera.leftLimit = Scenes.Make("Left", -5).transform;
		camera.rightLimit = Scenes.Make("Right", 5).transform;
		Host.Frame();
		// The camera starts on the target. Moves to x 6 and x -6 lie outside the limits at ±5, so
		// the camera stays at (1,2,0).
		Assert.Equal(new Vector3(1, 2, 0), camera.transform.position);
		target.position = new Vector3(6, 2, 0);
		Host.Frame();
		target.position = new Vector3(-6, 2, 0);
		Host.Frame();
		Assert.Equal(new Vector3(1, 2, 0), camera.transform.position);
	}
}
