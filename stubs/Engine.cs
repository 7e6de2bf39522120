// Not Unity API: the part that the Unity player runs natively. The build's scene list, loading a scene,
// the frame loop and the input of the next frame; play/ and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class DrawnControl
	{
		public string Kind, Text;
		public Rect Rect;
		public float Value;

		public override string ToString() => Kind + " \"" + Text + "\" " + Rect + (Kind == "Slider" ? " value " + Value : "");
	}

	public static class Engine
	{
		public const float FrameTime = 0.02f;
		static readonly List<(string Name, Action Build)> scenes = new List<(string, Action)>();
		static readonly List<(MonoBehaviour Owner, IEnumerator Routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static List<(MonoBehaviour Owner, IEnumerator Routine)> newCoroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static List<DrawnControl> drawn = new List<DrawnControl>();
		internal static int? nextLevel;
		internal static Vector2? click;
		static Vector2? nextClick;
		static Touch[] nextTouches = new Touch[0];
		static KeyCode? nextKey;

		public static IReadOnlyList<DrawnControl> Drawn { get; private set; } = new List<DrawnControl>();
		public static bool QuitCalled { get; internal set; }
		public static IDictionary<string, object> Prefs => PlayerPrefs.values;
		public static IEnumerable<GameObject> Objects => objects;
		public static IEnumerable<string> SceneNames => scenes.Select(s => s.Name);

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		internal static int IndexOf(string name)
		{
			int index = scenes.FindIndex(s => s.Name == name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		internal static GameObject[] Active() => objects.Where(go => go.activeSelf).ToArray();

		// A fresh start of the player on that scene: every object goes, kept ones too; PlayerPrefs stay.
		public static void Boot(string scene)
		{
			int index = IndexOf(scene);
			if (index < 0)
				throw new ArgumentException("no scene " + scene + " in the build");
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			nextLevel = null;
			nextClick = null;
			nextTouches = new Touch[0];
			nextKey = null;
			QuitCalled = false;
			Time.timeScale = 1;
			Time.time = 0;
			Load(index);
			Frame();
		}

		static void Load(int index)
		{
			foreach (GameObject go in objects.Where(go => !go.keep).ToArray())
				Remove(go);
			loads.Clear();
			Application.loadedLevel = index;
			int kept = objects.Count;
			scenes[index].Build();
			foreach (MonoBehaviour b in objects.Skip(kept).Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray())
			{
				b.Call("Awake");
				if (b.enabled)
					b.Call("OnEnable");
			}
		}

		internal static void Remove(GameObject go)
		{
			if (!objects.Remove(go))
				return;
			go.SetActive(false);
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				newCoroutines.Add((owner, routine));
		}

		static MonoBehaviour[] Behaviours() => objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeSelf;

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Runs(b) && b.started)
				{
					if (message == "OnGUI")
					{
						GUI.color = Color.white;
						GUI.skin = null;
					}
					b.Call(message);
				}
		}

		// One frame: Start, FixedUpdate (while time runs), Update, coroutines, OnGUI; then time moves on,
		// the input is cleared, and a level load asked for in the frame is carried out.
		public static void Frame()
		{
			click = nextClick;
			Input.touchList = nextTouches;
			Input.heldKey = nextKey;
			nextClick = null;
			nextTouches = new Touch[0];
			nextKey = null;
			coroutines.AddRange(newCoroutines);
			newCoroutines = new List<(MonoBehaviour, IEnumerator)>();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Runs(b))
				{
					b.started = true;
					b.Call("Start");
				}
			if (Time.timeScale > 0)
				Each("FixedUpdate");
			Each("Update");
			coroutines.RemoveAll(c => c.Owner.destroyed || !c.Owner.gameObject.activeSelf || !c.Routine.MoveNext());
			drawn = new List<DrawnControl>();
			Each("OnGUI");
			Drawn = drawn;
			click = null;
			Time.time += Time.deltaTime;
			Input.touchList = new Touch[0];
			Input.heldKey = null;
			foreach (AsyncOperation load in loads.ToArray())
			{
				load.progress = Math.Min(1, load.progress + 0.25f);
				if (load.progress >= 1)
				{
					load.isDone = true;
					nextLevel = load.level;
				}
			}
			if (nextLevel is int level && level >= 0)
				Load(level);
			nextLevel = null;
		}

		public static void Click(float x, float y) => nextClick = new Vector2(x, y);

		// Clicks the centre of the k-th control drawn with that text in the last frame; false when there is none.
		public static bool ClickControl(string text, int k = 1)
		{
			DrawnControl control = Drawn.Where(c => c.Text == text).Skip(k - 1).FirstOrDefault();
			if (control != null)
				nextClick = control.Rect.center;
			return control != null;
		}

		public static void TouchAt(Vector2 position, TouchPhase phase, Vector2 delta)
		{
			nextTouches = new[] { new Touch { position = position, phase = phase, deltaPosition = delta } };
		}

		// Several fingers at once, each with its own fingerId.
		public static void Touches(params Touch[] touches) => nextTouches = touches;

		public static void HoldKey(KeyCode key) => nextKey = key;
	}
}
