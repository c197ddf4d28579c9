// The Unity player's part: lays out the levels in the build order that the scripts load,
// and runs frames from typed commands (tap X Y, wait S, key escape).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the levels from standard input. Main starts the host at level 0 and turns each command into
/// frames of Step seconds, then prints the camera position after each known command. Frame steps
/// the engine, then prints each registered text mesh whose text changed since it was last printed.
/// When the host loads a level, the level builder resets that record through Level and registers
/// its meshes through Text. The builders place the camera and cubes in the same world units that
/// the tap command uses.
/// </summary>
public static class Program {
	/// <summary>
	/// 1/64 is exact in binary, so frame times add up without rounding: 256 frames make exactly 4
	/// seconds.
	/// </summary>
	const float Step = 1f / 64;
	/// <summary>
	/// Holds the last printed text of each mesh in the current level.
	/// </summary>
	static readonly Dictionary<tk2dTextMesh, string> shown = new Dictionary<tk2dTextMesh, string>();
	static readonly Material touchMaterial = new Material(), hitMaterial = new Material();

	public static void Main()
	{
		Host.Start(Splash, Title, Game);
		string line;
		// Host.Start has reset quit, so a quit from an earlier run does not stop this one.
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0, y = 0;
			// A tap is given in world units and goes through the current camera, so the same
			// coordinates name the same cube as the camera climbs. With no camera, as in the
			// splash, the tap presses screen point 0,0. Wait runs Math.Round(S / Step) frames and
			// stops early on quit: wait 3.9 gives 250 frames, or 3.90625 s.
			if (word.Length == 3 && word[0] == "tap" && float.TryParse(word[1], out x) && float.TryParse(word[2], out y))
				Frame(Camera.main == null ? new Vector3() : Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), false);
			else if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], out x))
				for (int frame = 0; frame < Math.Round(x / Step) && !Host.quit; frame++) Frame(null, false);
			else if (word.Length == 2 && word[0] == "key" && word[1] == "escape")
				Frame(null, true);
			else {
				// Malformed commands, such as wait with no seconds, also end here and print no
				// camera line.
				Console.WriteLine("unknown command: " + line + " (tap X Y, wait S, key escape)");
				continue;
			}
			// The splash has no camera, so commands there print no camera line.
			if (Camera.main != null) {
				Vector3 at = Camera.main.transform.position;
				Console.WriteLine("camera {0:0.##} {1:0.##} {2:0.##}", at.x, at.y, at.z);
			}
		}
		if (Host.quit) Console.WriteLine("quit");
	}

	static void Frame(Vector3? press, bool escape)
	{
		Host.Frame(Step, press, escape);
		// Iterates over a copy of the keys because the loop writes to the dictionary. A level
		// loaded inside Host.Frame has already replaced the entries through Level and Text.
		foreach (tk2dTextMesh mesh in shown.Keys.ToList()) {
			if (mesh.text == shown[mesh]) continue;
			shown[mesh] = mesh.text;
			Console.WriteLine(mesh.name + ": " + mesh.text);
		}
	}

	static void Level(int index, string name)
	{
		// Forgets the meshes of the unloaded level, whose objects the host has already dropped.
		shown.Clear();
		Console.WriteLine("level " + index + ": " + name);
	}

	static void Splash()
	{
		Level(0, "splash");
		new GameObject("Splash").AddComponent<Splash>();
	}

	// The menu cubes stand at x = 0: CubePlayArcade at y = 4, CubePlaySpeed at 0, CubeExit at -4.
	static void Title()
	{
		Level(1, "title");
		TitleScript title = MainCamera(0).AddComponent<TitleScript>();
		title.arcadeScore = Text("ArcadeScore", "");
		title.speedScore = Text("SpeedScore", "");
		string[] names = { "CubePlayArcade", "CubePlaySpeed", "CubeExit" };
		for (int i = 0; i < names.Length; i++) {
			BlockTitleScript block = Cube(names[i], 0, 4 - 4 * i).AddComponent<BlockTitleScript>();
			block.touchMaterial = touchMaterial;
			block.hitMaterial = hitMaterial;
		}
	}

	// Rows of four cubes, 2 units each, at x = -3, -1, 1, 3 and y = 2 * row; row r's black cube is column (3 * r) % 4.
	// The cubes find the camera by its MainCamera tag: their cameraMain field is left unset.
	static void Game()
	{
		Level(2, "game");
		// At y = 9 the camera sees y = -1 to 19, which is the first ten rows.
		GameObject camera = MainCamera(9);
		camera.AddComponent<AudioSource>();
		CameraScript script = camera.AddComponent<CameraScript>();
		script.moveSpeed = 2;
		script.errorClip = new AudioClip();
		script.score = Text("Score", "");
		script.hitWhiteText = Text("HitWhiteText", "");
		script.boostText = Text("BoostText", "");
		script.tipArcadeText = Text("TipArcadeText", "Tap the black cubes from the bottom up");
		script.tipSpeedText = Text("TipSpeedText", "Point at the wall to climb, tap the black cubes");
		script.timerText = Text("TimerText", "");
		// Parented to the camera 10 units below its centre, at the bottom edge of the view, so it
		// rises with the camera.
		Transform lowerMark = new GameObject("LowerMark").transform;
		lowerMark.parent = camera.transform;
		lowerMark.position = camera.transform.position + new Vector3(0, -10, 0);
		for (int row = 0; row < 30; row++) {
			for (int column = 0; column < 4; column++) {
				// For example, row 2 gives (3 * 2) % 4 = 2, which puts CubeBlack at x = 1, y = 4.
				GameObject cube = Cube(column == 3 * row % 4 ? "CubeBlack" : "CubeWhite", 2 * column - 3, 2 * row);
				// Only black cubes get a tag, so FindGameObjectsWithTag("CubeBlack") returns them
				// alone.
				cube.tag = cube.name == "CubeBlack" ? "CubeBlack" : "Untagged";
				BlockScript block = cube.AddComponent<BlockScript>();
				block.lowerMark = lowerMark;
				block.touchMaterial = touchMaterial;
				block.hitMaterial = hitMaterial;
			}
		}
	}

	static GameObject MainCamera(float y)
	{
		GameObject camera = new GameObject("Main Camera");
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		// With the 0.3 near plane, z = -14 puts ray origins at z = -13.7, 12.7 in front of the
		// cubes' faces at z = -1.
		camera.transform.position = new Vector3(0, y, -14);
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Cube(string name, float x, float y)
	{
		GameObject cube = new GameObject(name);
		cube.transform.position = new Vector3(x, y, 0);
		// Size 2 matches the 2-unit spacing, so neighbouring colliders meet with no gap for a tap
		// to fall through.
		cube.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		// The audio and renderer properties look these components up and return null without them.
		cube.AddComponent<AudioSource>();
		cube.AddComponent<Renderer>();
		return cube;
	}

	static tk2dTextMesh Text(string name, string text)
	{
		tk2dTextMesh mesh = new GameObject(name).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		// The empty record makes any non-empty starting text print at the next check in Frame.
		shown[mesh] = "";
		return mesh;
	}
}
