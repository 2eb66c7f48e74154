using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene, input and time are global, as Unity's are: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a level through the example's own code and drives it frame by frame.</summary>
static class Play
{
	public static void Level(string name)
	{
		Levels.Start(name);
		Host.Frame();
	}

	public static GameObject Get(string name) => GameObject.Find(name);
	public static T Get<T>(string name) where T : Component => Get(name).GetComponent<T>();
	public static Vector3 At(string name) => Get(name).transform.position;
	public static GameObject Newest(string name) => Host.scene.Last(g => g.name == name);
	public static int Count(string name) => Host.scene.Count(g => g.name == name);

	public static void Frames(int count, params string[] held)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame(held);
		}
	}

	/// <summary>Runs empty frames until done holds; fails after limit frames.</summary>
	public static void Until(Func<bool> done, int limit = 600)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < limit, "it did not happen in " + limit + " frames");
			Host.Frame();
		}
	}

	public static void Touch(string a, string b, bool begin = true)
	{
		Host.Contact(Get(a), Get(b), begin);
		Host.Frame();
	}

	/// <summary>Return held for one frame, then released.</summary>
	public static void Press()
	{
		Host.Frame("return");
		Host.Frame();
	}

	public static void Place(string name, float x, float y)
	{
		Get(name).transform.position = new Vector3(x, y, 0f);
	}

	/// <summary>An object with a collider and the tag, at the position.</summary>
	public static GameObject Put(string tag, Vector3 at)
	{
		GameObject made = new GameObject(tag) { tag = tag };
		made.AddComponent<Collider2D>();
		made.transform.position = at;
		return made;
	}
}
