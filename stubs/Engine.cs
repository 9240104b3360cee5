// Stand-in for the Unity engine (namespace UnityEngine), not the engine itself: a plain object tree
// with the engine's result for the members that the game and its start call, and no more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Every GameObject not yet destroyed, in the order it was made.
		internal static readonly List<GameObject> live = new List<GameObject>();
		bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// A copy of the object, its components and its children under parent, keeping its local
		/// position. The copy's behaviours wake when it is active, as the engine's do.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			GameObject copy = original.Copy();
			copy.transform.SetParentLocal(parent);
			copy.Wake();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once here: the object drops out of finds, is unparented and
			// compares equal to null straight away. Unity instead delays destruction until after
			// the current Update loop.
			GameObject gameObject = obj as GameObject;
			if (!ReferenceEquals(gameObject, null)) {
				gameObject.transform.parent = null;
				gameObject.MarkDestroyed();
			}
			obj.destroyed = true;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			return live.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		// A destroyed object equals null, as in the engine.
		static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			live.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Wake();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Adds the component; its Awake runs now if the object is active, else when it first is.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			Wake();
			return component;
		}

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal void Wake()
		{
			// Only Awake is called here, while Unity also calls OnEnable when a behaviour becomes
			// active.
			if (!activeInHierarchy)
				return;
			foreach (Component component in components.ToArray()) {
				if (component.awoken)
					continue;
				component.awoken = true;
				MethodInfo awake = component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (awake != null)
					awake.Invoke(component, null);
			}
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.Wake();
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components) {
				if (!(component is Transform))
					copy.Attach(component.Copy());
			}
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.Copy().transform.SetParentLocal(copy.transform);
			return copy;
		}

		internal void MarkDestroyed()
		{
			live.Remove(this);
			for (int i = transform.childCount - 1; i >= 0; i--)
				Destroy(transform.GetChild(i).gameObject);
			foreach (Component component in components)
				Destroy(component);
		}
	}

	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.components.OfType<T>().ToArray();
		}

		// Field values are copied; the copy wakes on its own.
		internal Component Copy()
		{
			// This is a shallow copy, so a field that pointed into the original's own hierarchy
			// still points at the original. Unity's Instantiate points such references at the
			// matching parts of the copy.
			Component copy = (Component)MemberwiseClone();
			copy.awoken = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public sealed class SerializeField : Attribute
	{
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		// Where LookAt last pointed this transform, and the turns that Rotate added since.
		public Vector3 lookTarget;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			// World position here is only the parent's position plus the local offset. Unity also
			// applies the parent's rotation and scale.
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position, as the engine does.
		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (!ReferenceEquals(parentTransform, null))
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (!ReferenceEquals(value, null))
				value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void LookAt(Transform target)
		{
			// Only the target's position is recorded and the angles are reset; nothing turns.
			// Unity rotates the transform so that its forward axis faces the target.
			lookTarget = target.position;
			eulerAngles = Vector3.zero;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
			if (distance <= maxDistanceDelta)
				return target;
			return current + toTarget * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// Both ends can come up.
		public static float Range(float min, float max)
		{
			return min + (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
		}

		// max is never returned.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		// The stand-in runs frames of 1/60 s.
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Animator : MonoBehaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return integers.TryGetValue(name, out value) ? value : 0;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class BoxCollider2D : MonoBehaviour
	{
		public Vector2 size;
		public Vector2 offset;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	// No sound here: it prints the clip that it plays.
	public class AudioSource : MonoBehaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		// Reads Resources/<path>.txt beside the program, where the build copies the game's Resources folder.
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only text files can load here, so any type other than TextAsset gives null.
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
		}
	}

	/// <summary>
	/// Saved values as a plain key=value file in the working directory, read at first use and
	/// written by Save, so that they stay from one run to the next as on a device.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FILE)) {
						foreach (string line in File.ReadAllLines(FILE)) {
							int split = line.IndexOf('=');
							if (split > 0)
								values[line.Substring(0, split)] = line.Substring(split + 1);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int result;
			return Values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string value;
			float result;
			return Values.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			File.WriteAllLines(FILE, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	/// <summary>
	/// Stand-in for the sign-in and achievements service behind the engine's Social API: sign-in
	/// succeeds, and each achievement report is printed.
	/// </summary>
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Social: achievement " + achievementID + " reported at " + progress + "%");
			callback(localUser.authenticated);
		}

		public class LocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}
	}
}
