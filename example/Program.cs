// The host's part, as Unity does it: builds each game's scene in code with the engine stand-in,
// runs the frame loop and turns typed commands into taps, swipes, button presses and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Host
{
	/// <summary>
	/// One engine frame lasts 1/60 s. "wait" turns seconds into a rounded count of these frames, so
	/// "wait 1" runs 60 frames and "wait 0.6" runs 36.
	/// </summary>
	public const float FrameTime = 1 / 60f;

	const string Usage = "commands: wait SECONDS | circle: tap | cube: swipe left|right|up|down, ok, space | quit";

	/// <summary>
	/// Each swipe word maps to a drag of 100 screen units along one axis, which Swipe passes as
	/// both the drag's position and its delta.
	/// </summary>
	static readonly Dictionary<string, Vector2> Swipes = new Dictionary<string, Vector2> {
		{ "left", new Vector2(-100, 0) }, { "right", new Vector2(100, 0) },
		{ "up", new Vector2(0, 100) }, { "down", new Vector2(0, -100) } };

	/// <summary>
	/// Set by Build. Command puts it in front of the first word, and Status picks its line by it,
	/// so both need a successful Build first.
	/// </summary>
	static string game;
	static UICubeMovement swipeArea;

	static void Main(string[] args)
	{
		// The || keeps Build from running unless there is exactly one argument, and an unknown
		// name returns false before any state changes.
		if (args.Length != 1 || !Build(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project example -- circle|cube");
			return;
		}
		Console.WriteLine(Usage);
		Console.WriteLine(Status());
		// The loop ends at end of input, where ReadLine gives null, or at "quit" with any
		// surrounding spaces. The status is printed after every command, unknown ones included.
		for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
		{
			Command(line);
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// Builds the game's scene and runs its first frame, as when Unity loads the scene.
	/// </summary>
	public static bool Build(string name)
	{
		if (name != "circle" && name != "cube")
			return false;
		game = name;
		// Clear empties the objects, pending invokes, tweens, pressed keys and the clock, so each
		// Build, as run for every test, starts at time zero in an empty scene.
		Engine.Clear();
		new GameObject("Main Camera").AddComponent<Camera>();
		GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		gameManager.HUD = Make("HUD", null, Vector3.zero);
		gameManager.HUD.SetActive(false);
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();
		new GameObject("Gameplay").AddComponent<Gameplay>();
		new GameObject("Win").AddComponent<AudioSource>();
		// The prefabs hang under this inactive object, so Frame neither wakes nor updates them.
		// Instantiate copies the prefab's own activeSelf, which is true, and gives the clone no
		// parent, so the clones are active.
		Transform prefabs = Make("Prefabs", null, Vector3.zero).transform;
		prefabs.gameObject.SetActive(false);
		if (game == "circle")
			BuildCircle(prefabs);
		else
			BuildCube(prefabs);
		// This frame runs Awake on every active behaviour, then Start and Update, so
		// GameManager.Instance, which Status reads right after, is set.
		Engine.Frame(FrameTime);
		return true;
	}

	static void BuildCircle(Transform prefabs)
	{
		new GameObject("PromoManager").AddComponent<PromoManager>();
		CircleManager manager = new GameObject("CircleManager").AddComponent<CircleManager>();
		Make("L Marker", manager.transform, new Vector3(-3, 0, 0));
		Make("R Marker", manager.transform, new Vector3(3, 0, 0));
		manager.ScoreSounds = new List<AudioClip> { Clip("Score") };
		manager.GameOverSound = Clip("Game Over");
		manager.GameOverColor = new Color(1, 0, 0);
		manager.ActiveCircleColor = new Color(1, 1, 1);
		manager.InactiveCircleColor = new Color(.5f, .5f, .5f);
		manager.WaitTuto = Make("WaitTuto", null, Vector3.zero);
		manager.TapTuto = Make("TapTuto", null, Vector3.zero);
		manager.WaitTuto.SetActive(false);
		manager.TapTuto.SetActive(false);
		manager.RealTimePolygon = Polygon("RealTimePolygon");
		manager.CurrentMaxPolygon = Polygon("CurrentMaxPolygon");

		GameObject circle = Make("Circle", prefabs, Vector3.zero);
		// Circle colours itself through meshRenderer.material, which copies sharedMaterial at its
		// first read, so the prefab needs a shared material for each clone to copy.
		circle.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		circle.AddComponent<Circle>();
		// Circle's Awake finds these by exact name among its direct children, so a renamed marker
		// leaves L or R null.
		Make("L Marker", circle.transform, new Vector3(-3, 0, 0));
		Make("R Marker", circle.transform, new Vector3(3, 0, 0));
		manager.CircleToBeCloned = circle;
	}

	static Polygon2DTools Polygon(string name)
	{
		GameObject polygon = new GameObject(name);
		polygon.AddComponent<MeshFilter>();
		Polygon2DTools tools = polygon.AddComponent<Polygon2DTools>();
		tools.tp1 = Make("tp1", polygon.transform, Vector3.zero).transform;
		tools.tp2 = Make("tp2", polygon.transform, new Vector3(-3, 0, 0)).transform;
		tools.tp3 = Make("tp3", polygon.transform, new Vector3(3, 0, 0)).transform;
		tools.tp4 = Make("tp4", polygon.transform, new Vector3(0, 3, 0)).transform;
		return tools;
	}

	static void BuildCube(Transform prefabs)
	{
		CubeManager manager = new GameObject("CubeManager").AddComponent<CubeManager>();
		manager.MovementDuration = .5f;
		manager.MovingCubes = Clip("Moving Cubes");
		manager.RotatingCube = Clip("Rotating Cube");
		manager.GameOver = Clip("Game Over");
		manager.AddScore = Clip("Add Score");
		manager.DoneCubeSpot = Make("DoneCubeSpot", null, new Vector3(-3, 0, 0)).transform;
		manager.SpawnSpot = Make("SpawnSpot", null, new Vector3(9, 0, 0)).transform;

		GameObject cube = Make("Cube", prefabs, Vector3.zero);
		Cube prefab = cube.AddComponent<Cube>();
		Make("Front", cube.transform, new Vector3(0, 0, -1));
		Make("Middle Front", cube.transform, Vector3.zero);
		prefab.Sides = Make("Sides", cube.transform, Vector3.zero);
		prefab.Sides.SetActive(false);
		prefab.rotation = cube.AddComponent<RotationScript>();
		prefab.rotation.rotationSpeed = new Vector3(20, 45, 0);
		prefab.rotation.enabled = false;
		manager.FreeCubes.Add(prefab);
		// Instantiate remaps public fields into the clone, so each clone's Sides and rotation
		// point at its own child and component rather than the prefab's. It also wakes the clone's
		// behaviours at once, before the first frame.
		manager.CurrentCube = GameObject.Instantiate(cube, Vector3.zero, Quaternion.identity).GetComponent<Cube>();
		manager.NextCube = GameObject.Instantiate(cube, new Vector3(3, 0, 0), Quaternion.identity).GetComponent<Cube>();
		manager.NextNextCube = GameObject.Instantiate(cube, new Vector3(6, 0, 0), Quaternion.identity).GetComponent<Cube>();

		OKSwitch ok = new GameObject("OK", typeof(RectTransform)).AddComponent<OKSwitch>();
		ok.Offset = new Vector2(0, -300);
		ok.Shuffling = Make("Shuffling", null, Vector3.zero);
		swipeArea = new GameObject("Swipe Area", typeof(RectTransform)).AddComponent<UICubeMovement>();
		swipeArea.ToBeRotated = manager.gameObject;
	}

	/// <summary>
	/// The parent is set first because its setter keeps the world pose. The local position set
	/// afterwards is then taken relative to the parent, so a marker at (-3, 0, 0) under an object
	/// at the origin ends up at world (-3, 0, 0).
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = localPosition;
		return gameObject;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Runs one typed command; an unknown one prints the usage and changes nothing.
	/// </summary>
	public static void Command(string line)
	{
		// Empty entries are dropped, so repeated spaces don't matter. Prefixing the game means
		// "tap" in the cube game becomes "cube tap", which matches nothing and prints the usage.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length == 0 ? "" : game + " " + words[0];
		// An unparsable or negative number falls through to the usage. "wait 0" runs no frame, and
		// "wait 2.6" runs 156.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds) && seconds >= 0)
			for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
				Engine.Frame(FrameTime);
		else if (words.Length == 1 && command == "circle tap")
			CircleManager.Instance.NextStepGameplay();
		else if (words.Length == 2 && command == "cube swipe" && Swipes.ContainsKey(words[1]))
			Swipe(Swipes[words[1]]);
		else if (words.Length == 1 && command == "cube ok")
			OKSwitch.Instance.Action();
		else if (words.Length == 1 && command == "cube space")
		{
			// The key stays in keysDown only until Frame clears it at the frame's end, so exactly
			// this one frame sees GetKeyDown(Space) as true.
			Input.PressKey(KeyCode.Space);
			Engine.Frame(FrameTime);
		}
		else
			Console.WriteLine(Usage);
	}

	/// <summary>
	/// A drag from the screen's origin by delta, through the swipe area's handlers.
	/// </summary>
	public static void Swipe(Vector2 delta)
	{
		// The drag starts at the default position (0, 0), moves by delta in a single step and ends
		// at delta.
		swipeArea.OnBeginDrag(new PointerEventData());
		swipeArea.OnDrag(new PointerEventData { position = delta, delta = delta });
		swipeArea.OnEndDrag(new PointerEventData { position = delta });
	}

	static string Status()
	{
		string status = "score " + GameManager.Instance.CurrentScore + ", " + GameManager.Instance.CurrentGameState;
		if (game == "circle")
		{
			CircleManager circles = CircleManager.Instance;
			// If both hints are active, "tap" is shown.
			string hint = circles.TapTuto.activeSelf ? "tap" : circles.WaitTuto.activeSelf ? "wait" : "none";
			return string.Format("{0}, circle at {1:F1} deg, zone {2} to {3}, hint {4}, locked {5}", status,
				circles.CurrentCircle.GetCurrentRotationZ(), circles.Ldir, circles.Rdir, hint, circles.InactiveCircles.Count);
		}
		Cube cube = CubeManager.Instance.CurrentCube;
		// The run is each movement's direction joined by spaces. OK counts as shown while the
		// Shuffling object is hidden.
		return string.Format("{0}, cube {1}, run {2}, front faces camera: {3}, OK shown: {4}{5}", status, cube.CurrentState,
			string.Join(" ", cube.MovementList.Select(m => m.MovementDirection)), cube.IsValid() ? "yes" : "no",
			OKSwitch.Instance.Shuffling.activeSelf ? "no" : "yes", cube.Sides.activeSelf ? ", sides shown" : "");
	}
}
