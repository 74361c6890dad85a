// A plain stand-in for Unity's engine: only what the game's scripts call; no physics, rendering or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Draws its object with a material; here it only holds them.
	/// </summary>
	public class Renderer : Component {
		public Material material;
		public bool enabled = true;
	}

	/// <summary>
	/// The shape that the mouse and collisions meet; while disabled the mouse passes it by.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// A body that forces move; nothing integrates its velocity here.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;

		/// <summary>
		/// As Unity's default force mode: the force acts over one step.
		/// </summary>
		public void AddForce(Vector3 force) {
			velocity += force * (Time.deltaTime / mass);
		}
	}

	/// <summary>
	/// A particle effect; here only whether it plays.
	/// </summary>
	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		/// <summary>
		/// Removes the particles shown; there are none here.
		/// </summary>
		public void Clear() {
		}
	}

	/// <summary>
	/// Text shown in the scene.
	/// </summary>
	public class TextMesh : Component {
		public string text;
	}

	/// <summary>
	/// A sound; here only whether it has been played.
	/// </summary>
	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}
	}

	/// <summary>
	/// A named material.
	/// </summary>
	public class Material : Object {
	}

	/// <summary>
	/// A camera; the main one is on the object tagged MainCamera.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera mainCamera {
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	/// <summary>
	/// What a collision message tells: the other object.
	/// </summary>
	public class Collision {
		public GameObject gameObject;
	}

	/// <summary>
	/// Log to standard output.
	/// </summary>
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// The length of a frame, which the host sets.
	/// </summary>
	public static class Time {
		public static float deltaTime;
	}

	/// <summary>
	/// Input axes, which the host sets; an axis not set is 0.
	/// </summary>
	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) {
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}
	}
}
