// Stands in for the Unity engine: input, time, levels, and the plain components that the scripts use.
// No physics engine and no renderer: bodies move by their velocity, the rest keeps what it is told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { A, D, P, Return, Space }

	/// <summary>What the host holds in this frame: keys, buttons and mouse buttons are all names (a, return, Fire1, mouse0).</summary>
	public static class Input
	{
		public static bool GetKey(KeyCode key) => GetButton(key.ToString().ToLowerInvariant());
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		public static bool GetKeyDown(string name) => Host.held.Contains(name) && !Host.heldBefore.Contains(name);
		public static bool GetButton(string buttonName) => Host.held.Contains(buttonName);
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse" + button);
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.events.Add(message.ToString());
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>The level becomes the loaded one at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.levelToLoad = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(Host.levels[index]);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.events.Add(gameObject.name + " particles play");
		}
	}

	public class AudioSource : Component
	{
		/// <summary>The host gives each sound its length in seconds.</summary>
		public float length;
		float end = -1f;

		public bool isPlaying => Time.time < end;

		public void Play()
		{
			end = Time.time + length;
			Host.events.Add(gameObject.name + " sound " + Array.IndexOf(GetComponents<AudioSource>(), this) + " plays");
		}
	}

	public class Animator : Component
	{
		/// <summary>The flags as SetBool last set them, for the host to show.</summary>
		public Dictionary<string, bool> flags;

		public void SetBool(string name, bool value)
		{
			flags ??= new Dictionary<string, bool>();
			flags[name] = value;
		}
	}

	/// <summary>Mass 1, no gravity, no collision solving: each frame the object moves by velocity.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public Vector2 position => transform.position;

		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct JointMotor2D
	{
		public float motorSpeed;
	}

	public struct JointAngleLimits2D
	{
		public float min, max;
	}

	/// <summary>While useMotor, jointAngle turns at motorSpeed degrees a second; it stays within limits and the object turns with it.</summary>
	public class HingeJoint2D : Component
	{
		public bool useMotor;
		public JointMotor2D motor;
		public JointAngleLimits2D limits;
		public float jointAngle { get; private set; }

		internal void Turn()
		{
			float angle = useMotor ? jointAngle + motor.motorSpeed * Time.deltaTime : jointAngle;
			jointAngle = Math.Max(limits.min, Math.Min(limits.max, angle));
			transform.rotation = Quaternion.AngleAxis(jointAngle, new Vector3(0f, 0f, 1f));
		}
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>The pair no longer gets collision messages; trigger messages still pass.</summary>
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Host.Live().Select(g => g.GetComponent<Collider2D>())
				.Where(c => c != null && new Vector3(c.transform.position.x - point.x, c.transform.position.y - point.y, 0f).magnitude <= radius).ToArray();
		}
	}
}
