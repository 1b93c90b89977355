// The start: loads "vehicleselection", then follows one typed command a line (see README.md), running
// the frames and turning the lines into button presses, keys and triggers.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Length of one frame in seconds. A wait of t seconds runs Math.Round(t / Step) frames, so
	/// "wait 4" runs 200.
	/// </summary>
	public const float Step = 0.02f;

	public static void Main()
	{
		// Scenes must be registered before the first frame, because LoadScene only records the
		// name and the scene is built at the end of a frame.
		Scenes.Register();
		SceneManager.LoadScene("vehicleselection");
		// This frame runs on an empty scene list and builds and wakes the first scene at its end;
		// the scene's Start methods run on the next frame.
		SceneManager.Frame(Step);
		string line;
		// Stops when Application.Quit has been called or the input ends.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Command(string line)
	{
		// With a count of 2, the second piece holds everything after the first word and may keep
		// leading spaces, which the Trim below removes; "Type.Method a b" passes "a b".
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		var argument = words.Length > 1 ? words[1].Trim() : null;
		try
		{
			switch (words[0])
			{
				case "wait":
					// "wait 3.9" runs 195 frames. A time of zero or below runs none.
					for (int frames = (int)Math.Round(float.Parse(Need(argument), CultureInfo.InvariantCulture) / Step); frames > 0; frames--)
						SceneManager.Frame(Step);
					break;
				case "show":
					Show(Need(argument));
					break;
				case "key":
					Input.held.Add(Enum.Parse<KeyCode>(Need(argument)));
					SceneManager.Frame(Step);
					break;
				case "trigger":
					Trigger(Need(argument));
					SceneManager.Frame(Step);
					break;
				default:
					// Any other first word is read as Type.Method.
					Press(words[0], argument);
					SceneManager.Frame(Step);
					break;
			}
		}
		catch (Exception e)
		{
			// A method called through reflection throws inside a wrapping exception, so the inner
			// message is the one printed.
			Console.WriteLine("cannot follow \"" + line.Trim() + "\": " + (e.InnerException ?? e).Message);
		}
		// This also runs after a failure, so a key stays held only for the single frame its
		// command ran.
		Input.held.Clear();
	}

	static string Need(string argument)
	{
		return argument ?? throw new ArgumentException("an argument is missing");
	}

	// A button press: the public method of that script on an active object.
	static void Press(string command, string argument)
	{
		var parts = command.Split('.');
		if (parts.Length != 2)
			throw new ArgumentException("unknown command");
		// Takes the first enabled script with that type name on an active object, in the order the
		// objects were made.
		var script = SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours())
			.FirstOrDefault(b => b.GetType().Name == parts[0] && b.enabled);
		if (script == null)
			throw new ArgumentException("no " + parts[0] + " is active");
		var method = script.GetType().GetMethod(parts[1]);
		if (method == null)
			throw new ArgumentException(parts[0] + " has no " + parts[1]);
		var parameters = method.GetParameters();
		// A typed argument needs exactly one parameter, and no argument needs none. Convert turns
		// the text into the parameter's type, for example "2" into an int or "true" into a bool.
		if (parameters.Length != (argument == null ? 0 : 1))
			throw new ArgumentException(parts[1] + " takes " + parameters.Length + " argument(s)");
		method.Invoke(script, parameters.Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
	}

	// An object named and tagged as asked touches the player's bike.
	static void Trigger(string tag)
	{
		var bike = HudCameraScript.instance?.Loader;
		if (bike == null || !bike.activeInHierarchy)
			throw new ArgumentException("no bike is racing");
		// The object made here stays in the scene, so it can be found by name after the trigger.
		var thing = new GameObject(tag) { tag = tag };
		thing.AddComponent<Rigidbody>().isKinematic = true;
		bike.SendMessage("OnTriggerEnter", thing.AddComponent<Collider>());
	}

	public static GameObject Find(string name)
	{
		return SceneManager.objects.FirstOrDefault(o => o.name == name);
	}

	static void Show(string name)
	{
		var shown = Find(name) ?? throw new ArgumentException("no object " + name);
		var line = name + ": " + (shown.activeSelf ? "active" : "inactive") + ", position " + shown.transform.position
			+ ", rotation " + shown.transform.rotation;
		var body = shown.GetComponent<Rigidbody>();
		if (body != null)
			line += ", " + (body.isKinematic ? "kinematic" : "not kinematic") + ", velocity " + body.velocity;
		var particles = shown.GetComponent<ParticleSystem>();
		if (particles != null)
			line += particles.isPlaying ? ", particles playing" : ", particles stopped";
		var text = shown.GetComponent<Text>();
		if (text != null)
			line += ", text \"" + text.text + "\"";
		Console.WriteLine(line);
	}
}
