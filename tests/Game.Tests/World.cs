using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Clears the shared scene and builds one as the example does.
/// </summary>
public static class World
{
	public static void Load(string scene)
	{
		foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
		{
			Object.Destroy(o);
		}
		Application.LoadLevel(scene);
		Engine.Step(0);
		DataManager.i = null;
		Random.InitState(7);
		Program.Load(scene);
	}

	/// <summary>
	/// The dungeon entered from the gear screen with these stats, its foes put far away.
	/// </summary>
	public static void Dungeon(System.Action<DataManager> stats)
	{
		Load("GearSelect");
		stats(DataManager.i);
		Application.LoadLevel("Dungeon");
		Program.Hold(1/60f);
		Put("Enemy", -100, 100);
		Put("RangedEnemy", 100, 100);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Transform Put(string name, float x, float y)
	{
		Transform t = GameObject.Find(name).transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	public static GameObject Spawn(GameObject prefab, float x, float y)
	{
		return (GameObject) Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	public static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}
}
