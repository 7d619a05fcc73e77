// Stand-in for Unity's built-in components (UnityEngine): renderers and materials, rigidbodies,
// box colliders, the pixel camera, sound, particles and animation clips. They keep state and
// print what would be heard; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;
		/// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
		public Material material {
			get {
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	/// <summary>Its world box is axis-aligned: centre and size scaled by lossyScale, no rotation.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		Vector3 Centre { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }
		Vector3 Half { get { Vector3 h = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)); } }

		internal bool Overlaps(BoxCollider o) {
			Vector3 d = Centre - o.Centre, h = Half + o.Half;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
		}

		/// <summary>Whether the point lies inside the box as seen along z.</summary>
		internal bool Holds(Vector3 p) {
			Vector3 d = p - Centre, h = Half;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y;
		}
	}

	/// <summary>A pixel camera on a 960 x 640 screen: one screen pixel is one world unit.</summary>
	public class Camera : Behaviour {
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + new Vector3(p.x - 480, p.y - 320, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 d = p - transform.position; return new Vector3(d.x + 480, d.y + 320, d.z); }
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float startTime = -1;

		public void Play() { Console.WriteLine($"[sound] {clip.name} {volume} {pitch}"); }
		public void PlayDelayed(float delay) {
			if (delay <= 0) Play();
			else startTime = Time.time + delay;
		}
		void Update() {
			if (startTime >= 0 && Time.time >= startTime) { startTime = -1; Play(); }
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState {
		public string name;
		public float weight, time, length;
		public bool enabled;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable {
		readonly List<AnimationState> clips = new List<AnimationState>();
		public AnimationState this[string name] { get { return clips.First(c => c.name == name); } }
		public int GetClipCount() { return clips.Count; }
		/// <summary>There is no pose to apply here.</summary>
		public void Sample() { }
		public void AddClip(string name, float length) { clips.Add(new AnimationState { name = name, length = length }); }
		public IEnumerator GetEnumerator() { return clips.GetEnumerator(); }
	}
}
