using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host: builds each scene as it loads, plays the player's input lines and prints the
/// screen after each.
/// </summary>
public static class Game {

	static bool loaded;

	public static readonly string[] scenes = { "Splash", "SignIn", "MainMenu", "ChooseBoard", "PlayScene", "Tutorial", "MoreGamesScene" };

	public static void Main (string[] args) {
		var platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android;
		Console.Write(Start(platform));
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			Console.Write(Do(line));
		}
	}

	/// <summary>Starts the game afresh on a platform, from the splash or another scene.</summary>
	public static string Start (RuntimePlatform platform, int scene = 0) {
		Host.Reset();
		SignInManager.isSignedIn = false;
		Application.platform = platform;
		SceneManager.buildScenes = scenes;
		SceneManager.sceneLoaded += (s, mode) => {
			Scenes.Build(s.name);
			loaded = true;
		};
		SceneManager.LoadScene(scene);
		Host.Frame();
		return Screen();
	}

	/// <summary>Plays one input line: tap X Y, swipe X1 Y1 X2 Y2 SECONDS, key KEY,
	/// click OBJECT.METHOD [ARG], wait SECONDS.</summary>
	public static string Do (string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w[0]) {
			case "tap":
				Input.Press(F(w[1]), F(w[2]));
				Host.Frame();
				Input.Release();
				Host.Frame();
				break;
			case "swipe":
				Input.Press(F(w[1]), F(w[2]));
				Host.Frame();
				int n = Frames(F(w[5]));
				for (int i = 1; i <= n; i++) {
					Input.Move(F(w[1]) + (F(w[3]) - F(w[1])) * i / n, F(w[2]) + (F(w[4]) - F(w[2])) * i / n);
					Host.Frame();
				}
				Input.Release();
				Host.Frame();
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(w[1]));
				Host.Frame();
				break;
			case "click":
				Click(w[1], w.Length > 2 ? w[2] : null);
				break;
			case "wait":
				for (int i = Frames(F(w[1])); i > 0 && !Host.quit; i--) Host.Frame();
				break;
			default:
				Host.Log("Unknown line: " + line);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Host.Log("Unknown line: " + line);
		}
		return Screen();
	}

	static float F (string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static int Frames (float seconds) => Math.Max(1, (int)Math.Round(seconds / 0.02f));

	/// <summary>A button: a Toggle on the object flips first, a wired button sends its method, then
	/// the named method gets the argument.</summary>
	static void Click (string target, string arg) {
		string[] parts = target.Split('.');
		var go = Host.objects.FirstOrDefault(o => o.name == parts[0] && Shown(o));
		if (!go) {
			Host.Log("No button " + parts[0] + " on the screen");
			return;
		}
		var toggle = go.GetComponent<Toggle>();
		if (toggle) toggle.isOn = !toggle.isOn;
		var button = go.GetComponent<WiredButton>();
		if (button) button.Press();
		if (parts.Length > 1) {
			object value = arg == null ? null : int.TryParse(arg, out int i) ? i : float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)arg;
			go.SendMessage(parts[1], value);
		}
		Host.Frame();
	}

	/// <summary>Once a scene has loaded, a frame lets its scripts start. Then the scene, the shown panels, buttons and texts (layer 5), the GUI labels, the
	/// music, and where the board and the swipe trails show on the screen.</summary>
	public static string Screen () {
		for (int i = 0; loaded && i < 10; i++) {
			loaded = false;
			Host.Frame();
		}
		var s = new StringBuilder(Host.log.ToString());
		Host.log.Clear();
		s.AppendLine("== " + SceneManager.GetActiveScene().name + " (" + Time.timeSinceLevelLoad.ToString("F2", CultureInfo.InvariantCulture) + " s)");
		foreach (var go in Host.objects.Where(Shown)) {
			var text = go.GetComponent<Text>();
			var toggle = go.GetComponent<Toggle>();
			var slider = go.GetComponent<Slider>();
			if (text) {
				if (text.text != "") s.AppendLine(go.name + ": " + text.text);
			}
			else if (toggle) s.AppendLine(go.name + " [" + (toggle.isOn ? "x" : " ") + "]");
			else if (slider) s.AppendLine(go.name + " " + Mathf.RoundToInt(slider.value * 100) + "%");
			else if (go.GetComponent<CanvasGroup>()) s.AppendLine("[" + go.name + "]");
			else s.AppendLine("<" + go.name + ">");
		}
		foreach (var label in Host.Labels) s.AppendLine(label);
		var music = GameObject.FindGameObjectWithTag("Music");
		if (music) {
			var audio = music.GetComponent<AudioSource>();
			s.AppendLine("sound " + AudioListener.volume + ", music " + (audio.enabled ? audio.volume.ToString(CultureInfo.InvariantCulture) : "off"));
		}
		var board = UnityEngine.Object.FindObjectOfType<Skateboard>();
		if (board && Camera.main) s.AppendLine("board on screen at " + OnScreen(Camera.main, board.CenterOfBoard));
		foreach (var trail in UnityEngine.Object.FindObjectsOfType<TrailRenderer>().Where(t => t.showing)) {
			s.AppendLine("trail at " + OnScreen(trail.transform.parent.GetComponent<Camera>(), trail.transform.position));
		}
		return s.ToString();
	}

	static string OnScreen (Camera camera, Vector3 point) {
		Vector3 v = camera.WorldToViewportPoint(point);
		return Mathf.RoundToInt(v.x * UnityEngine.Screen.width) + " " + Mathf.RoundToInt(v.y * UnityEngine.Screen.height);
	}

	static bool Shown (GameObject go) {
		if (go.layer != 5 || !go.activeInHierarchy) return false;
		for (var t = go.transform; t != null; t = t.parent) {
			var group = t.GetComponent<CanvasGroup>();
			if (group && group.alpha < 0.01f) return false;
		}
		return true;
	}
}
