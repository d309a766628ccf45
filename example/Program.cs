// The start: does Unity's part for the game's scripts. It builds the levels (Levels.cs), runs the frames of
// the engine's stand-in and hands on the player's commands, read a line each until the input ends.
using System;
using System.Linq;
using UnityEngine;

// Builds level 0 but runs no frame yet.
Levels.Boot();
// Unity shows the first frame before the player can touch anything.
Commands.Do("run 1");
string line;
// ReadLine gives null only at the end of input, so blank lines still pass through to Do, which
// ignores them.
while ((line = Console.ReadLine()) != null)
{
	try
	{
		Commands.Do(line);
	}
	catch (Exception e)
	{
		// A failing command is reported and the loop goes on, e.g. "can't place nothing 1 2 3: no
		// object tagged nothing". A missing argument surfaces here as an index error.
		Console.WriteLine("can't " + line.Trim() + ": " + e.Message);
	}
}

// The player's commands, and what Unity's physics would hand on.
public static class Commands
{
	static GameObject Tagged (string tag)
	{
		// Gives the first active object with the tag. The throw turns a missing object into a
		// message that the read loop prints.
		return GameObject.FindGameObjectWithTag(tag) ?? throw new ArgumentException("no object tagged " + tag);
	}

	static float Number (string word)
	{
		// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
		return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
	}

	static string Show (object value)
	{
		// Unity objects print by name, other values by ToString, and null as "none".
		return value is UnityEngine.Object o ? o.name : value?.ToString() ?? "none";
	}

	public static void Do (string line)
	{
		// Dropping empty entries lets words be separated by several spaces, and a blank line gives
		// no words.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0])
		{
			case "click":
				// A method that no component of UI Root declares makes SendMessage throw, which
				// the read loop reports.
				GameObject.Find("UI Root").SendMessage(w[1]);
				break;
			case "down":
			case "up":
				Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[0] == "down");
				break;
			case "axis":
				// The axis name is every word between the command and the last word, so "axis
				// Mouse X 1" sets "Mouse X" to 1.
				Input.SetAxis(string.Join(" ", w[1..^1]), Number(w[^1]));
				break;
			case "platform":
				Application.platform = Enum.Parse<RuntimePlatform>(w[1]);
				break;
			case "place":
				Tagged(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				break;
			case "speed":
				var body = Tagged(w[1]);
				// The velocity points along the object's facing. For a car, each wheel's rpm is
				// set to match: v·60/(2πr), so speed 1 with radius 0.35 gives about 27.3.
				body.rigidbody.velocity = body.transform.rotation * Vector3.forward * Number(w[2]);
				var car = body.GetComponent<Car>();
				if (car)
					foreach (var wheel in new[] { car.frontRight, car.frontLeft, car.backRight, car.backLeft })
						wheel.rpm = Number(w[2]) * 60 / (2 * (float)Math.PI * wheel.radius);
				break;
			case "hit":
				// When no active object has the second tag, a new one is made with that name and
				// tag. It stays in the scene until the next level load.
				Tagged(w[1]).SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag(w[2]) ?? new GameObject(w[2]) { tag = w[2] }));
				break;
			case "run":
				var loaded = false;
				// loaded reflects only the final frame. A level loaded by an earlier frame has
				// already had the later frames run on it.
				for (int i = int.Parse(w[1]); i > 0; i--)
					loaded = PlayerLoop.Step(0.02f);
				// A new level shows from its first frame on.
				if (loaded)
					PlayerLoop.Step(0.02f);
				// Lists the labels drawn by the last OnGUI, each as its style, followed by its
				// text when the text is not empty.
				Console.WriteLine(Application.loadedLevelName + " | HUD: " + string.Join(", ", GUI.labels.Select(l => l.Value == "" ? l.Key : l.Key + " \"" + l.Value + "\"")));
				Console.WriteLine("ui: " + string.Join(", ", GameObject.FindGameObjectsWithTag("ui").Select(o =>
					o.name + (o.GetComponent<UILabel>() ? " \"" + o.GetComponent<UILabel>().text + "\"" : "") + (o.GetComponent<UITexture>() ? " [" + Show(o.GetComponent<UITexture>().mainTexture) + "]" : ""))));
				var center = MasterCenter_IOS.Instance;
				Console.WriteLine("volume " + AudioListener.volume + " | ads asked " + center.adsAsked + ", scores published [" + string.Join(", ", center.published) + "], leaderboard shown " + center.leaderboardShown);
				break;
			case "show":
				// Only active objects are found, and an empty result is an error like Tagged's.
				var objects = GameObject.FindGameObjectsWithTag(w[1]);
				if (objects.Length == 0)
					throw new ArgumentException("no object tagged " + w[1]);
				foreach (var o in objects)
				{
					Console.WriteLine(o.name + " at " + o.transform.position + ", rotation " + o.transform.eulerAngles + ", parent " + Show(o.transform.parent));
					foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform)))
						Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetFields().Where(f => !f.IsStatic).Select(f => f.Name + " " + Show(f.GetValue(c)))));
				}
				break;
			default:
				// Command words are case-sensitive, so "Run" lands here.
				throw new ArgumentException("unknown command");
		}
	}
}
