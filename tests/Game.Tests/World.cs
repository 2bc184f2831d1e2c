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
}
