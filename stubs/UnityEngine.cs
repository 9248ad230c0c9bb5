// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI): only the members that
// the game's scripts call, and Engine, the scene registry and frame step that the host (example/)
// drives. No rendering, no audio output, no hierarchy of transforms: colliders are spheres.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal virtual bool Alive { get { return !destroyed; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || !a.Alive, bNull = ReferenceEquals(b, null) || !b.Alive;
			return (aNull || bNull) ? (aNull && bNull) : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Clones a GameObject with its components; fields that referred to the original's own
		// GameObject or components point at the clone's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Any Object that is not a GameObject fails this cast, while Unity's Instantiate
			// clones any Object.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			var map = new Dictionary<Object, Object> { { source, copy } };
			copy.components.Clear();
			foreach (var component in source.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				map[component] = clone;
				copy.components.Add(clone);
				if (clone is Renderer renderer) renderer.material = new Material { mainTexture = renderer.material.mainTexture };
			}
			foreach (var clone in copy.components)
				for (var type = clone.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(clone) is Object value && map.ContainsKey(value)) field.SetValue(clone, map[value]);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Destroys at the end of the frame, or after t seconds.
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj == null) return;
			long due = Engine.micros + Engine.Micros(t), before;
			if (!Engine.destroys.TryGetValue(obj, out before) || (due < before)) Engine.destroys[obj] = due;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GameObject gameObject { get { return this; } }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.active && (o.name == name)); }
		/// <summary>
		/// A tag that is not defined gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.active && (o.tag == tag)).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return gameObject.components.Where(type.IsInstanceOfType).ToArray(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }
	public class Collider : Component { public bool isTrigger; }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class Collision { public GameObject gameObject; }
	public class Renderer : Component { public Material material = new Material(); }
	public class Material : Object { public Texture mainTexture; }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Camera : Component { }
	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool loop;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No clip is timed, so isPlaying stays true until Stop; Unity clears it when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class MonoBehaviour : Component
	{
		// Runs to the first yield at once; ends with its object.
		public void StartCoroutine(IEnumerator routine)
		{
			var running = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(running);
			Engine.Resume(running);
		}
	}

	public class WaitForSeconds
	{
		internal readonly long micros;
		public WaitForSeconds(float seconds) { micros = Engine.Micros(seconds); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt(((a.x - b.x) * (a.x - b.x)) + ((a.y - b.y) * (a.y - b.y)) + ((a.z - b.z) * (a.z - b.z))); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var distance = Distance(current, target);
			if (distance <= maxDistanceDelta) return target;
			var f = maxDistanceDelta / distance;
			return new Vector3(current.x + ((target.x - current.x) * f), current.y + ((target.y - current.y) * f), current.z + ((target.z - current.z) * f));
		}

		// Approximate, as Unity documents.
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }
	}

	public static class Time
	{
		public static float time { get { return (float)(Engine.micros / 1e6); } }
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	// Kept in a small file, so that a saved value is there at the next start.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		public static int GetInt(string key) { int value; return Load().TryGetValue(key, out value) ? value : 0; }

		public static void SetInt(string key, int value)
		{
			var prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		static Dictionary<string, int> Load()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Console.WriteLine("LoadLevel " + name); Engine.Load(name); }
		public static void Quit() { Console.WriteLine("Quit"); Engine.quitting = true; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Resources
	{
		public static Object Load(string name) { Object asset; Engine.assets.TryGetValue(name, out asset); return asset; }
	}

	public static class Input
	{
		// Set by the host for the frame; the button is released at the end of the frame.
		public static bool mouseButtonDown;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetMouseButtonDown(int button) { return mouseButtonDown && (button == 0); }
		public static float GetAxis(string name) { float value; axes.TryGetValue(name, out value); return value; }
	}

	// The host's side of the engine: scenes, assets and the frame step.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static string level;
		public static bool quitting;
		internal static long micros;
		internal static readonly Dictionary<Object, long> destroys = new Dictionary<Object, long>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

		internal class Routine { internal MonoBehaviour owner; internal IEnumerator steps; internal long due; }
		internal static long Micros(float seconds) { return (long)Math.Round(seconds * 1e6); }

		// An asset (prefab, map) stays out of the scene; Resources.Load finds it by name.
		public static void AddAsset(string name, GameObject asset)
		{
			objects.Remove(asset);
			assets[name] = asset;
		}

		internal static void Load(string name)
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			routines.Clear();
			destroys.Clear();
			contacts.Clear();
			level = name;
			Action build;
			if (scenes.TryGetValue(name, out build)) build();
		}

		internal static void Resume(Routine routine)
		{
			try
			{
				if (routine.steps.MoveNext())
				{
					var wait = routine.steps.Current as WaitForSeconds;
					routine.due = micros + ((wait == null) ? 1 : wait.micros);
					return;
				}
			}
			catch (Exception e) { Console.WriteLine(e); }
			routines.Remove(routine);
		}

		static object Call(MonoBehaviour script, string message, object argument = null)
		{
			// GetMethod with only a name finds public methods, so a private Start, Update or
			// message method is never called here, unlike Unity.
			var method = script.GetType().GetMethod(message);
			if ((method == null) || (script == null)) return null;
			try { return method.Invoke(script, (argument == null) ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); return null; }
		}

		static void Send(Component target, string message, object argument)
		{
			foreach (var script in target.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, message, argument);
		}

		static void Touch(SphereCollider a, SphereCollider b, string phase)
		{
			// Messages go to any overlapping pair, with or without a Rigidbody; Unity needs a
			// Rigidbody on at least one of the two.
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, "OnTrigger" + phase, b);
				Send(b, "OnTrigger" + phase, a);
			}
			else if (phase == "Enter")
			{
				// Solid pairs get only OnCollisionEnter here; Unity also sends OnCollisionStay and
				// OnCollisionExit.
				Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
		}

		// One frame, in Unity's order: Start once on active objects' scripts, rigidbody motion,
		// trigger and collision messages, Update, due coroutines, due Destroys.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			micros += Micros(deltaTime);
			var scripts = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts)
				if (started.Add(script) && (Call(script, "Start") is IEnumerator routine)) script.StartCoroutine(routine);
			foreach (var o in objects.Where(o => o.active && (o.rigidbody != null)))
			{
				Vector3 p = o.transform.position, v = o.rigidbody.velocity;
				// Velocity moves the object with no gravity or drag, unlike a default Unity
				// Rigidbody, which falls.
				o.transform.position = new Vector3(p.x + (v.x * deltaTime), p.y + (v.y * deltaTime), p.z + (v.z * deltaTime));
			}
			var colliders = objects.Where(o => o.active).Select(o => o.GetComponent<SphereCollider>()).Where(c => c is not null).ToList();
			var touching = new HashSet<(SphereCollider, SphereCollider)>();
			for (var i = 0; i < colliders.Count; i++)
				for (var j = i + 1; j < colliders.Count; j++)
					if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < (colliders[i].radius + colliders[j].radius))
						touching.Add((colliders[i], colliders[j]));
			foreach (var pair in touching) Touch(pair.Item1, pair.Item2, contacts.Contains(pair) ? "Stay" : "Enter");
			foreach (var pair in contacts.Except(touching))
				if ((pair.Item1 != null) && (pair.Item2 != null) && pair.Item1.gameObject.active && pair.Item2.gameObject.active) Touch(pair.Item1, pair.Item2, "Exit");
			contacts = touching;
			foreach (var script in scripts)
				if (script.gameObject.active) Call(script, "Update");
			foreach (var routine in routines.ToList())
				if (routine.owner == null) routines.Remove(routine);
				else if (micros >= routine.due) Resume(routine);
			foreach (var due in destroys.Where(d => d.Value <= micros).ToList())
			{
				destroys.Remove(due.Key);
				due.Key.destroyed = true;
				objects.Remove(due.Key as GameObject);
			}
			Input.mouseButtonDown = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
	public class Slider : Component { public float value; }
	public class Button : Component { }
	public class Image : Component { public Sprite sprite; }
}
