using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The games share the engine's statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CircleGameTests
{
	readonly StringWriter console = new StringWriter();

	public CircleGameTests()
	{
		Console.SetOut(console);
		Host.Build("circle");
	}

	static CircleManager Manager => CircleManager.Instance;

	[Fact]
	public void StartLocksTheFirstCircleAndSpinsANewOne()
	{
		Assert.Equal(0, GameManager.Instance.CurrentScore);
		Assert.Single(Manager.InactiveCircles);
		Assert.Equal(1, PromoManager.Instance.Retries);
		Host.Command("wait 1");
		// After "wait 1", which is 60 frames, the new circle is expected at 55 degrees, compared
		// at zero decimals.
		Assert.Equal(55, Manager.CurrentCircle.GetCurrentRotationZ(), 0);
	}

	[Fact]
	public void TapOnTheZoneScoresAndNarrowsIt()
	{
		Host.Command("wait 1");
		Circle locked = Manager.CurrentCircle;
		Vector3 left = Manager.Ldir;
		Host.Command("tap");
		Assert.Equal(1, GameManager.Instance.CurrentScore);
		// A scoring tap moves the zone's right edge to the locked circle's right marker and keeps
		// the left edge.
		Assert.Equal(locked.R.position, Manager.Rdir);
		Assert.Equal(left, Manager.Ldir);
	}

	[Fact]
	public void TapAwayFromTheZoneEndsTheGame()
	{
		Host.Command("wait 1");
		Host.Command("tap");
		Host.Command("wait 2");
		// Two more seconds of spin should put the circle outside the narrowed zone, so this tap
		// ends the game and the score stays at 1.
		Host.Command("tap");
		Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.Instance.CurrentGameState);
		Assert.Equal(Manager.GameOverColor, Camera.main.backgroundColor);
		Assert.EndsWith("[sound] Game Over" + Environment.NewLine, console.ToString());
		Assert.Equal(1, GameManager.Instance.CurrentScore);
	}

	[Fact]
	public void HintsFollowTheCircleUntilTheScoreIsHighEnough()
	{
		Host.Command("wait 1");
		Host.Command("tap");
		Host.Command("wait 2");
		Assert.True(Manager.WaitTuto.activeSelf && !Manager.TapTuto.activeSelf);
		Host.Command("wait 2.5");
		Assert.True(Manager.TapTuto.activeSelf && !Manager.WaitTuto.activeSelf);
		// With the score at 1, this brings it to exactly TutoDisappearAtScore, and one frame later
		// both hints are hidden.
		GameManager.Instance.AddScore(Manager.TutoDisappearAtScore - 1);
		Host.Command("wait 0.1");
		Assert.False(Manager.TapTuto.activeSelf || Manager.WaitTuto.activeSelf);
	}

	[Fact]
	public void ZoneRaysArePushedOutFromTheCentre()
	{
		Polygon2DTools zone = Manager.RealTimePolygon;
		zone.tp2.position = new Vector3(1, 2, 0);
		zone.UpdateMesh();
		Vector3[] vertices = zone.GetComponent<MeshFilter>().sharedMesh.vertices;
		Assert.Equal(zone.tp1.position, vertices[0]);
		// tp1 sits at the origin, so the ray to tp2 at (1, 2, 0) is pushed out 31 times, to (31,
		// 62, 0).
		Assert.Equal(new Vector3(31, 62, 0), vertices[1]);
		Assert.Equal(zone.tp4.position, vertices[5]);
	}
}

public class CubeGameTests
{
	static readonly Dictionary<Movement.Direction, string> Undo = new Dictionary<Movement.Direction, string> {
		{ Movement.Direction.LEFT, "right" }, { Movement.Direction.RIGHT, "left" },
		{ Movement.Direction.UP, "down" }, { Movement.Direction.DOWN, "up" } };

	readonly StringWriter console = new StringWriter();

	public CubeGameTests()
	{
		Console.SetOut(console);
		Host.Build("cube");
	}

	static CubeManager Manager => CubeManager.Instance;

	static bool OKShown => !OKSwitch.Instance.Shuffling.activeSelf;

	/// <summary>
	/// Undoes the run from its last move back, waiting 36 frames after each opposite swipe, then
	/// presses OK.
	/// </summary>
	static void Solve()
	{
		List<Movement> run = Manager.CurrentCube.MovementList;
		for (int i = run.Count - 1; i >= 0; i--)
		{
			Host.Command("swipe " + Undo[run[i].MovementDirection]);
			Host.Command("wait 0.6");
		}
		Host.Command("ok");
	}

	static void AssertTurned(Quaternion expected, Transform cube)
	{
		Quaternion q = cube.rotation;
		// q and -q are the same rotation, so an absolute dot product of 1 at four decimals means
		// the cube has the expected rotation.
		Assert.Equal(1, Math.Abs(expected.x * q.x + expected.y * q.y + expected.z * q.z + expected.w * q.w), 4);
	}

	[Fact]
	public void StartPlaysTheRunWithOKHidden()
	{
		Host.Command("wait 2.6");
		Assert.Equal(Movement.State.MOVING, Manager.CurrentCube.CurrentState);
		Assert.False(OKShown);
		Host.Command("wait 2");
		// Split gives one more piece than there are matches, so subtracting 1 counts the "Rotating
		// Cube" sounds.
		Assert.Equal(Manager.SequenceLength, console.ToString().Split("Rotating Cube").Length - 1);
		Assert.Equal(Movement.State.DONE, Manager.CurrentCube.CurrentState);
		Assert.True(OKShown);
	}

	[Fact]
	public void SwipesTurnTheCubeOneAtATime()
	{
		Host.Command("swipe left");
		Assert.Equal(Movement.State.PENDING, Manager.CurrentCube.CurrentState);
		Host.Command("wait 5");
		Transform cube = Manager.CurrentCube.transform;
		Quaternion before = cube.rotation;
		Host.Command("swipe left");
		// No frame runs between these two swipes, and the check expects a single quarter turn
		// about up from the pair.
		Host.Command("swipe right");
		Host.Command("wait 0.6");
		AssertTurned(Quaternion.AngleAxis(90, Vector3.up) * before, cube);
		before = cube.rotation;
		Host.Command("swipe up");
		Host.Command("wait 0.6");
		AssertTurned(Quaternion.AngleAxis(90, Vector3.right) * before, cube);
		before = cube.rotation;
		// A diagonal drag of equal length on both axes is expected to turn the cube as "down"
		// does, by -90 degrees about right.
		Host.Swipe(new Vector2(100, -100));
		Host.Command("wait 0.6");
		AssertTurned(Quaternion.AngleAxis(-90, Vector3.right) * before, cube);
	}

	[Fact]
	public void OKOnASolvedCubeScoresAndMovesTheRowAlong()
	{
		Cube next = Manager.NextCube, future = Manager.FutureCube;
		Host.Command("wait 5");
		Solve();
		Assert.Equal(1, GameManager.Instance.CurrentScore);
		Assert.Same(next, Manager.CurrentCube);
		Assert.Same(future, Manager.NextNextCube);
		Assert.NotSame(future, Manager.FutureCube);
		// Build set 0.5 s, and after one solve the new current cube's movement is expected to last
		// 0.45 s.
		Assert.Equal(.45f, Manager.CurrentCube.MovementDuration, 4);
		Host.Command("wait 3");
		Solve();
		Assert.Equal(2, GameManager.Instance.CurrentScore);
		Assert.Equal(4, Manager.CurrentCube.MovementList.Count);
	}

	[Fact]
	public void OKOnAnUnsolvedCubeEndsTheGame()
	{
		Cube cube = Manager.CurrentCube;
		Host.Command("ok");
		Assert.Equal(GameManager.GameState.INGAME, GameManager.Instance.CurrentGameState);
		Host.Command("wait 5");
		cube.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Command("ok");
		Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.Instance.CurrentGameState);
		// Only this cube shows its sides. The prefab kept in FreeCubes does not, since the clone
		// got its own Sides.
		Assert.True(cube.Sides.activeSelf);
		Assert.False(Manager.FreeCubes[0].Sides.activeSelf);
		Host.Command("wait 1");
		Assert.NotEqual(Quaternion.Euler(0, 90, 0), cube.transform.rotation);
	}

	[Fact]
	public void SpaceShowsAndHidesOK()
	{
		Host.Command("space");
		Assert.True(OKShown);
		Host.Command("space");
		Assert.False(OKShown);
	}

	[Fact]
	public void GameplayStartsTheGameWithTheHUD()
	{
		Assert.Equal(GameManager.GameState.INGAME, GameManager.Instance.CurrentGameState);
		Assert.True(GameManager.Instance.HUD.activeSelf);
	}
}

public class SkinTests
{
	[Fact]
	public void SkinsGiveTheRendererItsOwnTexturedMaterial()
	{
		Engine.Clear();
		GameObject background = new GameObject("Background");
		MeshRenderer renderer = background.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = new Material();
		background.AddComponent<CustomBackground>();
		background.AddComponent<CustomCircle>();
		// There is no host scene here; this one frame runs Awake and Start on both skin behaviours
		// before their Instance is read.
		Engine.Frame(Host.FrameTime);
		Texture texture = new Texture();
		CustomBackground.Instance.ApplyCustomBackground(texture);
		// Reading material made a copy, so the texture and shader went onto the renderer's own
		// material while the shared one stays separate.
		Assert.NotSame(renderer.sharedMaterial, renderer.material);
		Assert.Same(texture, renderer.material.mainTexture);
		Assert.Equal("Mobile/Unlit (Supports Lightmap)", renderer.material.shader.name);
		Assert.Equal(new Vector2(10, 10), renderer.material.mainTextureScale);
		Assert.True(renderer.enabled);
		CustomBackground.Instance.HideCustomBackground();
		Assert.False(renderer.enabled);
		Texture circle = new Texture();
		CustomCircle.Instance.ApplyCustomCircle(circle);
		Assert.Same(circle, renderer.material.mainTexture);
		Assert.True(renderer.enabled);
	}
}
