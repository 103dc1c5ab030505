// Stand-in for the Unity engine (not a rebuild): only the members that the scripts, the example and the tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unlike in Unity, AddComponent here runs no Awake or OnEnable on the new component.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// OnEnable or OnDisable on each object below this one whose activeInHierarchy changes.
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			var tree = all.Where(g => g.IsUnder(this)).ToList();
			var before = tree.Select(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != before[i]) tree[i].Call(value ? "OnEnable" : "OnDisable", null);
		}

		bool IsUnder(GameObject root) {
			for (Transform t = transform; t != null; t = t.parent) if (t.gameObject == root) return true;
			return false;
		}

		bool Call(string method, object arg) {
			bool found = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				found = true;
			}
			return found;
		}

		public void SendMessage(string method, object value = null) {
			if (!Call(method, value)) System.Console.Error.WriteLine("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		// The host's frame: Update on every active object, then the one-frame input is cleared.
		public static void RunFrame() {
			// Only Update is called here; Unity would also run Start before an object's first
			// Update.
			foreach (GameObject g in all.ToArray()) if (g.activeInHierarchy) g.Call("Update", null);
			Input.keyUp = KeyCode.None;
			Input.mouseDown = Input.mouseUp = false;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		/// <summary>
		/// A plain field: setting it keeps the local position, while Unity's parent setter keeps
		/// the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 position {
			// Adds local positions only; Unity also applies the parent's rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value + parent.position * -1; }
		}
	}

	public class TextMesh : Component { public string text; }
	public class SpriteRenderer : Component { public Color color; }
	public class BoxCollider : Component { public Vector3 size = new Vector3(1, 1, 1); }
	public class AudioSource : Component { public void Play() { System.Console.WriteLine("Play " + name); } }

	public class Animator : Component {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string key, bool value) { bools[key] = value; }
		public bool GetBool(string key) { return bools.TryGetValue(key, out bool v) && v; }
	}

	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture {
		// The size from the PNG's header; no pixels are kept.
		public bool LoadImage(byte[] data) {
			if (data.Length < 24) return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Material : Object { public Texture mainTexture; }

	// Orthographic, looking along +z.
	public class Camera : Component {
		public float orthographicSize = 5;
		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = Vector3.forward }; }
	}

	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Transform transform; }

	public static class Physics {
		// The nearest active box collider on a ray along +z within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			foreach (GameObject g in GameObject.all) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position, o = ray.origin;
				// Measures the distance to the box's near face along +z. The ray's direction is
				// ignored and the box is not scaled, unlike in Unity.
				float distance = c.z - box.size.z / 2 - o.z;
				if (distance >= 0 && distance <= maxDistance && 2 * System.Math.Abs(o.x - c.x) <= box.size.x && 2 * System.Math.Abs(o.y - c.y) <= box.size.y) {
					maxDistance = distance;
					hit.transform = g.transform;
				}
			}
			return hit.transform != null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }

	public static class SceneManager {
		static string active = "Igra";
		// The host's scene building, run again by every LoadScene.
		public static System.Action build;

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		public static void LoadScene(string name) {
			// Loads at once and rebuilds through build, while Unity finishes LoadScene in the next
			// frame.
			foreach (GameObject g in GameObject.all.ToArray()) if (g.transform.parent == null) g.SetActive(false);
			GameObject.all.Clear();
			active = name;
			build();
		}
	}
}
