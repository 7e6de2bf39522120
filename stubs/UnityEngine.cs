// Stand-in for the Unity engine (namespace UnityEngine): only the members that the game's scripts call.
// It renders, plays and stores nothing outside memory; Engine.cs runs the frames as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object x, Object y) => ReferenceEquals(x?.destroyed == false ? x : null, y?.destroyed == false ? y : null);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The object goes at once, whereas Unity delays destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				Engine.Remove(go);
			else if (obj is Component c && c.gameObject.components.Remove(c))
			{
				if (c is Behaviour b)
					b.enabled = false;
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Engine.Active().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
			Array array = Array.CreateInstance(type, found.Length);
			found.CopyTo(array, 0);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public Renderer renderer => GetComponent<Renderer>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
				if (b.enabled)
					b.Call(value ? "OnEnable" : "OnDisable");
		}

		// As Unity's serializer does: public fields left null get an empty string, an empty array or a new
		// GUIStyle; object references stay null.
		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable runs here, as Unity would run them during AddComponent on an
			// active object; Engine only calls them for objects a scene builds.
			T c = new T { gameObject = this, name = name };
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null)
					continue;
				if (f.FieldType == typeof(string))
					f.SetValue(c, string.Empty);
				else if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(GUIStyle))
					f.SetValue(c, new GUIStyle());
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= c.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches the whole name only; Unity also accepts a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Active().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// Calls the method of that name, whatever its access, as Unity calls its messages; false when there is none.
		// An exception in it is logged and the frame goes on, as in Unity.
		internal bool Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value != isEnabled && gameObject.activeSelf)
					Call(value ? "OnEnable" : "OnDisable");
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 eulerAngles;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	// Plays nothing: there is no sound device here.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		/// <summary>
		/// Only pixelInset is tested and the transform's position is ignored; in Unity the
		/// texture's screen rect is that position, in viewport units, plus pixelInset.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			if (destroyed)
				throw new MissingReferenceException("The object of type 'GUITexture' has been destroyed but you are still trying to access it.");
			return enabled && pixelInset.Contains(screenPosition);
		}
	}

	// Looks along +z from its position, with no rotation: a plain perspective projection.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main =>
			GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 eye = transform.position;
			float z = p.z - eye.z, f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + (p.x - eye.x) / z * f, Screen.height / 2f + (p.y - eye.y) / z * f, z);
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

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => "(" + x + ", " + y + ")";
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

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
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

		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min exceeds max, which Unity's Mathf.Clamp does not.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public class HideInInspector : Attribute { }

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// Only three keys exist here; Unity's KeyCode holds every key, and its numeric values differ
	/// from these.
	/// </summary>
	public enum KeyCode { Escape, Q, S }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static KeyCode? heldKey;

		public static Touch[] touches => touchList;
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
		public static bool GetKey(KeyCode key) => heldKey == key;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts exactly 0.02 s of scaled time, whereas Unity measures the real frame
		/// time.
		/// </summary>
		public static float deltaTime => timeScale * Engine.FrameTime;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) => LoadLevel(Engine.IndexOf(name));
		public static void LoadLevel(int index) => Engine.nextLevel = index;
		public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(Engine.IndexOf(name));

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation load = new AsyncOperation { level = index };
			Engine.loads.Add(load);
			return load;
		}

		/// <summary>
		/// Only a flag is set, and frames keep running until Program sees QuitCalled, whereas a
		/// Unity player shuts down.
		/// </summary>
		public static void Quit() => Engine.QuitCalled = true;
	}

	public class AsyncOperation
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity writes these to disk between runs.
		/// </summary>
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class Resources
	{
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			// Only the file's existence is checked, and a Texture named after the file comes back
			// whatever type is asked for; Unity loads the asset itself as that type.
			return File.Exists(assetPath) ? new Texture { name = Path.GetFileNameWithoutExtension(assetPath) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
