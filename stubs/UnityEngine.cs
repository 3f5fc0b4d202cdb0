// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not Unity.
// It holds only the members that the game's scripts and the host example call, each doing plainly what
// Unity does for them: objects, components and their lifecycle, coroutines, frames, mouse input, scene
// loads, a camera looking along +z and box raycasts. Nothing is rendered; sounds are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Q = System.Numerics.Quaternion;
using V = System.Numerics.Vector3;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object { return Player.Clone(original); }
		public static void Destroy(Object obj) { Player.destroyQueue.Add(obj); }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Player.Walk(Player.roots, true).SelectMany(go => go.components).OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (value && awoken && go.activeInHierarchy) Player.Call((MonoBehaviour)this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing here, whereas Unity's StartCoroutine returns a Coroutine; as in Unity,
		/// the routine runs to its first yield at once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// A plain field here accepts any string, whereas Unity's tag setter throws for a tag not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			Player.roots.Add(transform);
		}

		/// <summary>
		/// No OnDisable is ever sent here, neither on deactivation nor on disabling, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) Player.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { go = this };
			components.Add(component);
			if (activeInHierarchy) Player.Awaken(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public bool CompareTag(string tag) { return this.tag == tag; }
	}

	public enum Space { World, Self }

	// Rotations are quaternions in Unity's Z, X, Y order; a parent moves and turns its children. No scale.
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		internal Q localRot = Q.Identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position;
				Q rot = Rotation;
				(parentTransform == null ? Player.roots : parentTransform.children).Remove(this);
				parentTransform = value;
				(value == null ? Player.roots : value.children).Add(this);
				position = pos;
				Rotation = rot;
			}
		}

		internal Q Rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.Rotation * localRot; }
			set { localRot = Q.Normalize(parentTransform == null ? value : Q.Inverse(parentTransform.Rotation) * value); }
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + Turn(parentTransform.Rotation, localPos); }
			set { localPos = parentTransform == null ? value : Turn(Q.Inverse(parentTransform.Rotation), value - parentTransform.position); }
		}
		public Vector3 eulerAngles { get { return Euler(Rotation); } set { Rotation = FromEuler(value); } }
		public Vector3 localEulerAngles { get { return Euler(localRot); } set { localRot = FromEuler(value); } }

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Vector3 move = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? Turn(Rotation, move) : move;
		}

		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Q turn = FromEuler(new Vector3(x, y, z));
			if (relativeTo == Space.Self) localRot = Q.Normalize(localRot * turn);
			else Rotation = turn * Rotation;
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			V forward = V.Normalize(ToV(target.position - position));
			V right = V.Normalize(V.Cross(ToV(worldUp), forward));
			V up = V.Cross(forward, right);
			Rotation = FromEuler(Euler(forward.X, forward.Z, forward.Y, right.Y, up.Y));
		}

		/// <summary>
		/// Only direct children, matched by exact name, are searched here; Unity's Transform.Find
		/// also follows paths such as a/b.
		/// </summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		static V ToV(Vector3 v) { return new V(v.x, v.y, v.z); }
		static Vector3 Turn(Q q, Vector3 v) { V r = V.Transform(ToV(v), q); return new Vector3(r.X, r.Y, r.Z); }
		static Q FromEuler(Vector3 e) { return Q.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180); }
		static Vector3 Euler(Q q)
		{
			return Euler(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y), 2 * (q.Y * q.Z - q.W * q.X),
				2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
		}
		// From the rotation matrix entries m02, m22, m12, m10, m11 of Ry * Rx * Rz, each angle in 0 to 360.
		static Vector3 Euler(float m02, float m22, float m12, float m10, float m11)
		{
			Func<float, float> degrees = r => { float d = (r * 180 / MathF.PI % 360 + 360) % 360; return d >= 360 ? 0 : d; };
			return new Vector3(degrees(MathF.Asin(Math.Clamp(-m12, -1f, 1f))), degrees(MathF.Atan2(m02, m22)), degrees(MathF.Atan2(m10, m11)));
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	// One screen unit is one world unit; the screen's origin is at the camera's x and y.
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position + new Vector3(p.x, p.y, 0), new Vector3(0, 0, 1)); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position - transform.position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position; }
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		// How far along the ray the axis-aligned box starts, or -1 when the ray misses it.
		internal float Distance(Ray ray)
		{
			Vector3 c = transform.position + center;
			float[] from = { ray.origin.x, ray.origin.y, ray.origin.z }, along = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] middle = { c.x, c.y, c.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			float enter = 0, exit = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (along[i] == 0)
				{
					if (Math.Abs(from[i] - middle[i]) > half[i]) return -1;
					continue;
				}
				float t1 = (middle[i] - half[i] - from[i]) / along[i], t2 = (middle[i] + half[i] - from[i]) / along[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit ? enter : -1;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Layers and triggers are unknown here, and a box holding the ray's origin is hit at
		/// distance 0, whereas Unity's Raycast skips colliders that the ray starts inside.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = 0;
			bool found = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				float distance = box.Distance(ray);
				if (distance >= 0 && distance <= maxDistance && (!found || distance < nearest))
				{
					nearest = distance;
					hitInfo.transform = box.transform;
					hitInfo.point = ray.origin + ray.direction * distance;
					found = true;
				}
			}
			return found;
		}
	}

	public class AudioClip : Object { }
	public class Material : Object { }
	public class ParticleSystem : Component { }
	public class MeshRenderer : Component { public Material material; }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public sealed class HideInInspector : Attribute { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 with no setter, whereas Unity's value can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		internal static float time;
	}

	public static class Input
	{
		internal static bool held, wasHeld;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever be down here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Resources
	{
		/// <summary>
		/// Serves the scene objects that a scene builder put in Player.Assets, not files from
		/// Resources folders as Unity does; a missing path gives null in both.
		/// </summary>
		public static Object Load(string path) { return Player.Assets.TryGetValue(path, out Object asset) ? asset : null; }
	}

	public static class Application
	{
		/// <summary>
		/// Only raises the flag that the host's loop and its frame runs check; Unity's player
		/// closes the application, and in the editor Unity ignores Quit.
		/// </summary>
		public static void Quit() { Player.QuitCalled = true; }
	}

	/// <summary>
	/// Not Unity API: the player loop that the Unity player runs, for a host. It holds the scene builders by
	/// build index and the assets that Resources serves, loads a scene and runs frames.
	/// </summary>
	public static class Player
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static bool QuitCalled { get; internal set; }
		public static IEnumerable<GameObject> Roots { get { return roots.Select(t => t.gameObject).ToList(); } }
		/// <summary>Every object of the scene, parents before their children; with activeOnly, those active in the hierarchy.</summary>
		public static IEnumerable<GameObject> Objects(bool activeOnly) { return Walk(roots, activeOnly); }

		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int pendingScene = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int frameCount;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		/// <summary>Forgets every scene, asset, object, routine and saved preference, as a new player would.</summary>
		public static void Reset()
		{
			Scenes.Clear(); Assets.Clear(); roots.Clear(); destroyQueue.Clear(); routines.Clear(); PlayerPrefs.values.Clear();
			pendingScene = -1; QuitCalled = false; Time.time = 0; Input.held = Input.wasHeld = false;
		}

		/// <summary>Replaces the scene by the one built under that index; its objects wake once it all stands.</summary>
		public static void Load(int buildIndex)
		{
			foreach (Transform root in roots) Destroyed(root.gameObject);
			roots.Clear();
			routines.Clear();
			building = true;
			try { Scenes[buildIndex](); }
			finally { building = false; }
			foreach (Transform root in roots.ToArray())
				if (root.gameObject.activeSelf) Activate(root.gameObject);
		}

		public static void Frame(float deltaTime, Vector3 mousePosition, bool mouseHeld)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.wasHeld = Input.held;
			Input.held = mouseHeld;
			Input.mousePosition = mousePosition;

			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b)) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frameCount && Time.time >= r.until) Step(r);

			foreach (Object o in destroyQueue.ToArray())
			{
				GameObject gameObject = o as GameObject;
				if (gameObject != null)
				{
					Transform t = gameObject.transform;
					(t.parent == null ? roots : t.parent.children).Remove(t);
					Destroyed(gameObject);
				}
				else if (o is Component c && c != null)
				{
					c.go.components.Remove(c);
					c.destroyed = true;
				}
			}
			destroyQueue.Clear();
			if (pendingScene >= 0)
			{
				int next = pendingScene;
				pendingScene = -1;
				Load(next);
			}
		}

		/// <summary>Prints a script's exception as Unity's console does; the frame goes on.</summary>
		public static void Report(Exception e, string where)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + where + ")");
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && !b.destroyed && b.go.activeInHierarchy; }

		static void Destroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Component c in gameObject.components) c.destroyed = true;
			foreach (Transform child in gameObject.transform.children) Destroyed(child.gameObject);
		}

		internal static IEnumerable<GameObject> Walk(IEnumerable<Transform> level, bool activeOnly)
		{
			foreach (Transform t in level.ToArray())
			{
				if (activeOnly && !t.gameObject.activeSelf) continue;
				yield return t.gameObject;
				foreach (GameObject below in Walk(t.children, activeOnly)) yield return below;
			}
		}

		internal static void Activate(GameObject gameObject)
		{
			if (building) return;
			foreach (Component c in gameObject.components.ToArray()) Awaken(c);
			foreach (Transform child in gameObject.transform.children.ToArray())
				if (child.gameObject.activeSelf && gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		// Awake once, then OnEnable while enabled, as each script comes alive in the hierarchy.
		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (building || b == null || !b.go.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Call(MonoBehaviour b, string message)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, message)] = method;
			}
			// A message declared as IEnumerator, such as Start, is invoked and its enumerator
			// dropped, so its body never runs; Unity runs such a Start as a coroutine.
			try { method?.Invoke(b, null); }
			catch (TargetInvocationException e) { Report(e.InnerException, type.Name + "." + message); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) { Step(new Routine { owner = owner, body = body }); }

		// Runs the routine to its next yield: null waits a frame, WaitForSeconds that much game time.
		static void Step(Routine r)
		{
			routines.Remove(r);
			if (r.owner.destroyed || !r.owner.go.activeInHierarchy) return;
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception e)
			{
				Report(e, r.owner.GetType().Name + " coroutine");
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			routines.Add(r);
		}

		// Instantiate: the whole hierarchy with its components; references into it point at the copies,
		// and arrays and [Serializable] class instances are copied, as Unity's serialization does.
		internal static T Clone<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			building = wasBuilding;
			if (copy.activeSelf) Activate(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent == null)
			{
				copy.transform.position = source.transform.position;
				copy.transform.Rotation = source.transform.Rotation;
			}
			else
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRot = source.transform.localRot;
			}
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.go = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour behaviour) ((Behaviour)to).enabled = behaviour.enabled;
			// Only public, non-readonly fields are copied; Unity's Instantiate also copies private
			// fields marked SerializeField, which here keep the values their constructor gave
			// them.
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (!f.Attributes.HasFlag(FieldAttributes.NotSerialized) && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsClass && value.GetType().Attributes.HasFlag(TypeAttributes.Serializable) && !(value is string))
			{
				object copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) { Player.pendingScene = sceneBuildIndex; }
	}
}
