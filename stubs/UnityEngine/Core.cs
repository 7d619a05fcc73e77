// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the frame loop
// that sends the scripts their messages by reflection. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>Copies a GameObject with its components; the copy is in the scene.</summary>
		public static Object Instantiate(Object original) {
			// Only GameObjects can be copied here, and only their own components: unlike Unity,
			// children are not cloned, and the copy's Transform starts fresh at the origin instead
			// of taking the original's position.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				copy.Attach((Component)c.MemberwiseClone());
			}
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float seconds) { Engine.destroys.Add((obj, Time.time + seconds)); }

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		/// <summary>Passing typeof(RectTransform) makes a UI object, as in Unity.</summary>
		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, changing activeSelf sends no OnEnable or OnDisable, and a component added
		/// while its object is inactive never gets Awake.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		internal void Attach(Component c) {
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Send(c, "Awake");
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			if (!activeInHierarchy) return new T[0];
			return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>
		/// A message with no receiver is ignored here, where Unity's default logs an error.
		/// </summary>
		public void SendMessage(string method) {
			foreach (Component c in components.ToArray()) Engine.Send(c, method);
		}

		/// <summary>
		/// Only whole names match; Unity's Find also takes paths with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour { }

	public enum Space { World, Self }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Turns the forward axis toward the target with no roll.</summary>
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			if (d.magnitude == 0) return;
			d = d.normalized;
			rotation = Quaternion.Euler((float)-Math.Asin(d.y) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 euler, Space space) {
			if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;

		internal bool Holds(Vector2 p) {
			return Mathf.Abs(p.x - position.x) <= sizeDelta.x / 2 && Mathf.Abs(p.y - position.y) <= sizeDelta.y / 2;
		}
	}

	/// <summary>
	/// The player loop: the start calls Frame once a frame and gives sceneBuilder the level to lay
	/// out whenever one is loaded.
	/// </summary>
	public static class Engine {
		public static Action<string> sceneBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object, float)> destroys = new List<(Object, float)>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Component pointerTarget;

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		internal static void Send(Component c, string method, params object[] args) {
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m)) {
				m = methods[(c.GetType(), method)] = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		/// <summary>
		/// Sends the message to each enabled behaviour of the active objects: Start to those not yet
		/// started, any other message to those started. Behaviours added meanwhile wait a frame.
		/// </summary>
		static void Each(string method) {
			foreach (Behaviour b in Active().SelectMany(g => g.components).OfType<Behaviour>().ToList()) {
				if (!b.enabled || !b.gameObject.activeInHierarchy || b.started != (method != "Start")) continue;
				b.started = true;
				Send(b, method);
			}
		}

		public static void Frame() {
			if (Application.levelToLoad != null) {
				string level = Application.levelToLoad;
				Application.levelToLoad = null;
				foreach (GameObject g in objects.ToArray()) DestroyNow(g);
				Console.WriteLine("[scene] " + level);
				sceneBuilder(level);
			}
			Each("Start");
			// FixedUpdate runs exactly once a frame, before physics, where Unity may run it zero
			// or more times at a fixed step.
			Each("FixedUpdate");
			Physics();
			Pointer();
			Each("Update");
			foreach (var d in destroys.Where(d => d.Item2 <= Time.time).ToArray()) {
				destroys.Remove(d);
				DestroyNow(d.Item1);
			}
			Time.time += Time.deltaTime;
			Input.EndFrame();
		}

		static void DestroyNow(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject g) {
				objects.Remove(g);
				g.transform.parent?.children.Remove(g.transform);
				foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// Moves rigidbodies by their velocity, then sends trigger messages to both objects of every
		/// overlapping pair of box colliders in which one is a trigger.
		/// </summary>
		static void Physics() {
			// Unlike Unity, there is no gravity and no collision response: only velocity moves
			// bodies, and solid boxes do not stop them. Trigger messages also need no Rigidbody
			// here.
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic)) {
				r.transform.position += r.velocity * Time.fixedDeltaTime;
			}
			BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
				}
			}
			foreach (var pair in now) Trigger(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Trigger(pair, "OnTriggerExit");
			touching = now;
		}

		static void Trigger((BoxCollider a, BoxCollider b) pair, string message) {
			foreach (Component c in pair.a.gameObject.components.ToArray()) Send(c, message, pair.b);
			foreach (Component c in pair.b.gameObject.components.ToArray()) Send(c, message, pair.a);
		}

		/// <summary>The event system: a touch goes to the pointer handlers of the UI object it began on.</summary>
		static void Pointer() {
			if (Input.touchCount == 0) return;
			Touch t = Input.GetTouch(0);
			var data = new EventSystems.PointerEventData { position = t.position };
			if (t.phase == TouchPhase.Began) {
				// The first matching object in creation order gets the touch, not the topmost one
				// as with Unity's raycasting.
				pointerTarget = Active().SelectMany(g => g.components)
					.FirstOrDefault(c => c is EventSystems.IPointerDownHandler && c.transform is RectTransform r && r.Holds(t.position));
				(pointerTarget as EventSystems.IPointerDownHandler)?.OnPointerDown(data);
			} else if (t.phase == TouchPhase.Moved) {
				(pointerTarget as EventSystems.IDragHandler)?.OnDrag(data);
			} else if (t.phase == TouchPhase.Ended) {
				(pointerTarget as EventSystems.IPointerUpHandler)?.OnPointerUp(data);
				pointerTarget = null;
			}
		}
	}
}
