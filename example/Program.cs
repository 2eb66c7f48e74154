// The start: plays the levels of Levels.cs on the engine stand-in. Each line of standard input is one frame:
// the keys and buttons held, A+B to start and A-B to end a contact between the objects named A and B, and
// @A to put the pointer over A. After each frame it prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string level = args.Length > 0 ? args[0] : "Mainmenu";
		if (!Levels.names.Contains(level))
		{
			Console.Error.WriteLine("usage: dotnet run --project example [" + string.Join("|", Levels.names) + "] < frames");
			return 1;
		}
		Levels.Start(level);
		Dictionary<GameObject, Dictionary<string, string>> before = Report(0, new Dictionary<GameObject, Dictionary<string, string>>());
		string line;
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
		{
			List<string> held = new List<string>();
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				int at = word.IndexOfAny(new[] { '+', '-' });
				if (word.StartsWith("@"))
				{
					Host.pointer = Named(word.Substring(1));
				}
				else if (at > 0)
				{
					GameObject a = Named(word.Substring(0, at)), b = Named(word.Substring(at + 1));
					if (a != null && b != null)
					{
						Host.Contact(a, b, word[at] == '+');
					}
				}
				else
				{
					held.Add(word);
				}
			}
			Host.Frame(held.ToArray());
			before = Report(frame, before);
		}
		return 0;
	}

	static GameObject Named(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			Console.WriteLine("  no live object named " + name);
		}
		return found;
	}

	/// <summary>Prints what changed since before, and the events of the frame; returns the state now.</summary>
	static Dictionary<GameObject, Dictionary<string, string>> Report(int frame, Dictionary<GameObject, Dictionary<string, string>> before)
	{
		Console.WriteLine("frame " + frame + (frame == 0 ? " (" + Levels.names[Application.loadedLevel] + ")" : ""));
		Dictionary<GameObject, Dictionary<string, string>> now = Host.scene.ToDictionary(g => g, State);
		foreach (GameObject gone in before.Keys.Where(g => !now.ContainsKey(g)))
		{
			Console.WriteLine("  - " + gone.name);
		}
		foreach (KeyValuePair<GameObject, Dictionary<string, string>> entry in now)
		{
			if (!before.TryGetValue(entry.Key, out Dictionary<string, string> old))
			{
				Console.WriteLine("  + " + entry.Key.name + " at " + Show(entry.Key.transform.position));
				continue;
			}
			string[] changes = entry.Value.Where(p => !old.TryGetValue(p.Key, out string was) || was != p.Value).Select(p => p.Key + " " + p.Value).ToArray();
			if (changes.Length > 0)
			{
				Console.WriteLine("  " + entry.Key.name + ": " + string.Join("; ", changes));
			}
		}
		foreach (string happened in Host.events)
		{
			Console.WriteLine("  " + happened);
		}
		Host.events.Clear();
		return now;
	}

	/// <summary>What can be seen of an object: position (a child's from its parent), scale, active, shown, animator flags, joint angle, the scripts' public fields.</summary>
	static Dictionary<string, string> State(GameObject gameObject)
	{
		Dictionary<string, string> state = new Dictionary<string, string>();
		Transform parent = gameObject.transform.parent;
		state[parent == null ? "position" : "offset"] = Show(parent == null ? gameObject.transform.position : gameObject.transform.position - parent.position);
		state["scale x"] = Show(gameObject.transform.localScale.x);
		state["active"] = Show(gameObject.activeSelf);
		foreach (Component component in gameObject.GetComponents<Component>())
		{
			if (component is Renderer renderer)
			{
				state["shown"] = Show(renderer.enabled);
			}
			else if (component is Animator animator && animator.flags != null)
			{
				foreach (KeyValuePair<string, bool> flag in animator.flags)
				{
					state[flag.Key] = Show(flag.Value);
				}
			}
			else if (component is HingeJoint2D joint)
			{
				state["jointAngle"] = Show(joint.jointAngle);
			}
			else if (component is MonoBehaviour)
			{
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.FieldType.IsArray))
				{
					state[field.Name] = Show(field.GetValue(component));
				}
			}
		}
		return state;
	}

	static string Show(object value)
	{
		switch (value)
		{
			case null:
				return "none";
			case float number:
				return (number + 0f).ToString("0.##", CultureInfo.InvariantCulture);
			case Vector3 vector:
				return "(" + Show(vector.x) + ", " + Show(vector.y) + ")";
			case Vector2 vector:
				return Show((Vector3)vector);
			case GameObject gameObject:
				return gameObject.name;
			case Component component:
				return component.gameObject.name;
			case bool flag:
				return flag ? "true" : "false";
			default:
				return value.ToString();
		}
	}
}
