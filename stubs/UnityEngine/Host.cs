// Stands in for the Unity engine: the host side, which the example program and the tests drive.
// It keeps the scene, runs a frame of 0.02 s, takes what is held and the contacts, and loads levels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The live objects, in the order they were made.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>Sounds and particles played, Debug.Log lines and level loads, in order; the host reads and clears it.</summary>
		public static readonly List<string> events = new List<string>();
		/// <summary>The object under the pointer in the next frame.</summary>
		public static GameObject pointer;
		internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		internal static string[] levels;
		internal static string levelToLoad;
		static Action<string> build;
		static readonly List<(GameObject, GameObject, bool)> contacts = new List<(GameObject, GameObject, bool)>();

		/// <summary>Empties the scene and loads the first level; build makes a level's objects by name.</summary>
		public static void Begin(string[] levelNames, Action<string> builder, string first)
		{
			scene.Clear();
			events.Clear();
			contacts.Clear();
			Physics2D.ignored.Clear();
			held.Clear();
			pointer = null;
			levelToLoad = null;
			Time.time = 0f;
			levels = levelNames;
			build = builder;
			Load(first);
		}

		/// <summary>Keeps an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject gameObject)
		{
			foreach (GameObject part in Tree(gameObject))
			{
				scene.Remove(part);
			}
			return gameObject;
		}

		/// <summary>Starts (begin) or ends a contact between two objects in the next frame.</summary>
		public static void Contact(GameObject a, GameObject b, bool begin)
		{
			contacts.Add((a, b, begin));
		}

		/// <summary>One frame with these keys and buttons held.</summary>
		public static void Frame(params string[] keys) => Frame(1, keys);

		/// <summary>One frame with this many physics steps: FixedUpdate, moves and contacts (Unity runs none in a short frame).</summary>
		public static void Frame(int steps, params string[] keys)
		{
			Time.time += Time.deltaTime;
			heldBefore = held;
			held = new HashSet<string>(keys);
			for (int step = 0; step < steps; step++)
			{
				Call("FixedUpdate");
				foreach (GameObject gameObject in Live())
				{
					Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
					if (body != null)
					{
						gameObject.transform.position = gameObject.transform.position + (Vector3)(body.velocity * Time.deltaTime);
					}
					gameObject.GetComponent<HingeJoint2D>()?.Turn();
				}
				foreach ((GameObject a, GameObject b, bool begin) in contacts)
				{
					Touch(a, b, begin);
				}
				contacts.Clear();
			}
			if (pointer != null && Live().Contains(pointer))
			{
				Send(pointer, "OnMouseOver", null);
			}
			pointer = null;
			Call("Update");
			Call("LateUpdate");
			foreach (GameObject gameObject in scene.Where(g => g.destroyed).ToList())
			{
				gameObject.transform.Attach(null);
				scene.Remove(gameObject);
			}
			foreach (GameObject gameObject in scene)
			{
				gameObject.components.RemoveAll(c => c.destroyed);
			}
			if (levelToLoad != null)
			{
				events.Add("level " + levelToLoad + " loads");
				Load(levelToLoad);
			}
		}

		static void Load(string level)
		{
			levelToLoad = null;
			scene.RemoveAll(g => !Root(g).kept);
			Application.loadedLevel = Array.IndexOf(levels, level);
			build(level);
		}

		static GameObject Root(GameObject gameObject)
		{
			Transform top = gameObject.transform;
			while (top.parent != null)
			{
				top = top.parent;
			}
			return top.gameObject;
		}

		internal static List<GameObject> Live() => scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

		internal static IEnumerable<GameObject> Tree(GameObject gameObject)
		{
			return new[] { gameObject }.Concat(gameObject.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		/// <summary>Starts the scripts that have not started, then calls the method on every live object.</summary>
		static void Call(string method)
		{
			List<GameObject> live = Live();
			foreach (MonoBehaviour script in live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!script.started)
				{
					script.started = true;
					Invoke(script, "Start", null);
				}
			}
			foreach (GameObject gameObject in live)
			{
				Send(gameObject, method, null);
			}
		}

		static void Send(GameObject gameObject, string method, object argument)
		{
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (!script.destroyed && !gameObject.destroyed)
				{
					Invoke(script, method, argument);
				}
			}
		}

		static void Invoke(MonoBehaviour script, string method, object argument)
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		/// <summary>If either collider is a trigger both get the trigger message with the other's collider, else the collision message.</summary>
		static void Touch(GameObject a, GameObject b, bool begin)
		{
			Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
			List<GameObject> live = Live();
			if (colliderA == null || colliderB == null || !live.Contains(a) || !live.Contains(b))
			{
				return;
			}
			if (colliderA.isTrigger || colliderB.isTrigger)
			{
				string message = begin ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				Send(a, message, colliderB);
				Send(b, message, colliderA);
			}
			else if (!Physics2D.ignored.Contains((colliderA, colliderB)))
			{
				string message = begin ? "OnCollisionEnter2D" : "OnCollisionExit2D";
				Send(a, message, new Collision2D { gameObject = b });
				Send(b, message, new Collision2D { gameObject = a });
			}
		}

		/// <summary>Instantiate: copies the object, its children and its components' fields; a field that
		/// pointed at a part of the original points at the copy's part.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> parts = new Dictionary<object, object>();
			GameObject copy = Clone(original, null, parts);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in parts.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(pair.Key);
						field.SetValue(pair.Value, value is Object && parts.TryGetValue(value, out object part) ? part : value);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> parts)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.Attach(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			parts[original] = copy;
			parts[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component part = (Component)Activator.CreateInstance(component.GetType());
				copy.components.Add(part);
				parts[component] = part;
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform, parts);
			}
			return copy;
		}
	}
}
