using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the named scene, runs the frames and takes typed input a line at a
/// time, printing the status after each line.
/// </summary>
public static class Program
{
	private static readonly string[] axes =
	{
		"P1Horizontal", "P1Vertical", "P1Fire1", "P1Fire2", "P1S2Horizontal", "P1S2Vertical",
		"P2Horizontal", "P2Vertical", "P2Fire1", "P2Fire2", "P2S2Horizontal", "P2S2Vertical"
	};

	private static int frames;

	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "Title");
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			if (words[0] == "GiveRandomSkills" || words[0] == "ResetData")
			{
				if (!DataManager.i)
				{
					System.Console.Error.WriteLine("no DataManager in this scene");
				}
				else if (words[0] == "GiveRandomSkills")
				{
					DataManager.i.GiveRandomSkills();
				}
				else
				{
					DataManager.i.ResetData();
				}
			}
			else
			{
				Hold(float.Parse(words[0], CultureInfo.InvariantCulture), words[1..]);
			}
			System.Console.Write(Status());
		}
	}

	/// <summary>
	/// Builds the scene and lets the engine wake it, as a loaded scene is woken before any input.
	/// </summary>
	public static void Load(string scene)
	{
		Application.loadedLevelName = scene;
		Scenes.Build(scene);
		Engine.Step(0);
	}

	/// <summary>
	/// Holds the named axes (AXIS=VALUE), every other at 0, for seconds × 60 frames of 1/60 s;
	/// builds the next scene whenever a script loads one.
	/// </summary>
	public static void Hold(float seconds, params string[] held)
	{
		foreach (string axis in axes)
		{
			Input.SetAxis(axis, 0);
		}
		foreach (string pair in held)
		{
			string[] parts = pair.Split('=');
			Input.SetAxis(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture));
		}
		for (int frame = 0; frame < System.Math.Round(seconds*60); ++frame)
		{
			string scene = Application.loadedLevelName;
			Engine.Step(1/60f);
			++frames;
			if (Application.loadedLevelName != scene)
			{
				Load(Application.loadedLevelName);
			}
		}
	}

	public static string Status()
	{
		StringBuilder status = new StringBuilder("scene " + Application.loadedLevelName + " at " + Number(frames/60f) + " s\n");
		foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			status.Append(o.name + " (" + Number(o.transform.position.x) + ", " + Number(o.transform.position.y) + ")");
			if (o.transform.eulerAngles.z != 0)
			{
				status.Append(" angle " + Number(o.transform.eulerAngles.z));
			}
			Health health = o.GetComponent<Health>();
			if (health != null)
			{
				status.Append(" hp " + health.currentHealth + "/" + health.maxHealth + " mana " + health.currentMana + "/" + health.maxMana);
			}
			TextMesh text = o.GetComponent<TextMesh>();
			if (text != null)
			{
				status.Append(" text \"" + (text.text ?? "").Replace("\n", "\\n") + "\" alpha " + Number(text.color.a));
			}
			Slider slider = o.GetComponent<Slider>();
			if (slider != null)
			{
				status.Append(" value " + Number(slider.value) + "/" + Number(slider.maxValue));
			}
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				status.Append(" alpha " + Number(sprite.color.a));
			}
			Camera view = o.GetComponent<Camera>();
			if (view != null)
			{
				status.Append(" size " + Number(view.orthographicSize));
			}
			status.Append('\n');
		}
		return status.ToString();
	}

	private static string Number(float value)
	{
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
