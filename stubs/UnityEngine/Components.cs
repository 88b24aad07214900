// Stand-in for the Unity engine's camera, animator, audio, UI, renderers and immediate-mode GUI:
// they hold their data; the animator's triggers call the methods that the host names for them,
// and a trail fades once its object stops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>A pinhole camera of fieldOfView degrees (vertical) looking along its transform's
	/// forward; an orthographic one spans orthographicSize above and below its centre.</summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		float aspect => (float)Screen.width / Screen.height;
		float halfHeight => MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 ScreenToViewportPoint (Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

		public Vector3 WorldToViewportPoint (Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographic ? orthographicSize : halfHeight * l.z;
			return new Vector3(0.5f + l.x / (h * aspect) / 2, 0.5f + l.y / h / 2, l.z);
		}

		/// <summary>The point on the screen point's line of sight, z units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 v = ScreenToViewportPoint(p);
			float h = orthographic ? orthographicSize : halfHeight * p.z;
			return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, p.z));
		}

		public Ray ScreenPointToRay (Vector3 p) {
			Vector3 v = ScreenToViewportPoint(p);
			return new Ray(transform.position, transform.rotation * new Vector3((v.x - 0.5f) * 2 * halfHeight * aspect, (v.y - 0.5f) * 2 * halfHeight, 1));
		}
	}

	/// <summary>Its controller is scene data: the host names, for each trigger, the methods of this
	/// object's scripts that its animation events call. A trigger with no events stays set.</summary>
	public class Animator : Behaviour {
		public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
		public HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger (string name) {
			if (!events.TryGetValue(name, out var methods)) {
				triggers.Add(name);
				return;
			}
			foreach (var m in methods) gameObject.SendMessage(m);
		}

		public void ResetTrigger (string name) => triggers.Remove(name);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }

		/// <summary>Plays a one-shot sound in the world; here it makes no sound.</summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) { }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Material : Object { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	/// <summary>Its trail fades time seconds after its object last moved.</summary>
	public class TrailRenderer : Renderer {
		public float time = 5;
		Vector3 last;
		float movedAt = float.NegativeInfinity;

		public bool showing => enabled && Time.time - movedAt < time;

		/// <summary>The engine notes, each frame, when the object moved.</summary>
		internal void Follow () {
			if (!enabled || transform.position.Equals(last)) return;
			last = transform.position;
			movedAt = Time.time;
		}
	}

	public static class Debug {
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class GUI {
		public static Color color = Color.white;
	}

	/// <summary>Labels are kept for the frame, for the host to show with the screen.</summary>
	public static class GUILayout {
		public static void Label (string text) => Host.labels.Add(text);
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Slider : Behaviour {
		float v;
		public float value { get => v; set { v = Mathf.Clamp01(value); } }
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}
