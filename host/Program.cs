/*
 * Drives the game from typed commands with no window: Main builds the main menu through
 * Engine.Start, with Scenes.Build as the scene builder, then passes each input line to Command
 * until input ends or Engine.quit is set. Command either waits in 0.02 s steps, holds Escape for
 * one step, or prints an object's state. It can also press a named active object's button, or send
 * trigger and collision messages between that object and the car that Car finds, and then steps
 * once so scripts react. A refused command prints one line and steps nothing.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: it does the engine's part that a player would see. It loads the main menu, then reads
/// the player's commands from standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start()
	{
		// Invariant culture makes float.TryParse read "0.04" and ToString("F2") write a dot
		// whatever the machine's locale, and the printed positions the tests match depend on that.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Start(Scenes.Build, "0_MainMenu");
	}

	public static void Command(string line)
	{
		// Splits at the first space only, so names with spaces such as "Steering Wheel" stay
		// whole. A blank line leaves words[0] empty and ends as an unknown command.
		string[] words = line.Trim().Split(new char[] { ' ' }, 2);
		string name = words.Length > 1 ? words[1] : "";
		float seconds;
		if (words[0] == "wait" && float.TryParse(name, out seconds))
		{
			// One step per 0.02 s, rounded: "wait 1.1" runs 55 steps, and a negative time runs
			// none.
			for (int steps = (int)Math.Round(seconds / 0.02f); steps > 0 && !Engine.quit; steps--)
			{
				Engine.Step();
			}
			return;
		}
		if (words[0] == "escape")
		{
			// Escape is held for exactly one step, so GetKey sees it only in that frame's Update
			// calls.
			Input.held = KeyCode.Escape;
			Engine.Step();
			Input.held = null;
			return;
		}
		if (words[0] == "show")
		{
			Show(name);
			return;
		}
		if (words[0] != "press" && words[0] != "enter" && words[0] != "hit")
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("no active object " + name);
			return;
		}
		if (words[0] == "press")
		{
			tk2dButton button = target.GetComponent<tk2dButton>();
			if (button == null)
			{
				Console.WriteLine(name + " is no button");
				return;
			}
			button.Press();
		}
		else
		{
			GameObject car = Car();
			if (car == null)
			{
				return;
			}
			if (words[0] == "hit")
			{
				Engine.Send(car, "OnCollisionEnter", new Collision(target));
			}
			else
			{
				// Both messages are skipped while the zone's collider is disabled, so a zone whose
				// script turns its collider off fires only once.
				Collider zone = target.GetComponent<Collider>();
				if (zone == null || !zone.enabled)
				{
					Console.WriteLine(name + " fires no trigger");
					return;
				}
				// The zone receives the car's separate collider object from Scenes.carColliders,
				// and then the car receives the zone's collider.
				Engine.Send(target, "OnTriggerEnter", Scenes.carColliders[car]);
				Engine.Send(car, "OnTriggerEnter", zone);
			}
		}
		Engine.Step();
	}

	/// <summary>
	/// The car that the camera follows, or null with a line saying why it does not drive.
	/// </summary>
	static GameObject Car()
	{
		GameObject camera = GameObject.Find("RCCMainCamera");
		Transform car = camera == null ? null : camera.GetComponent<RCCCarCamera>().playerCar;
		if (car == null)
		{
			Console.WriteLine("the camera follows no car");
		}
		else if (car.GetComponent<Rigidbody>().isKinematic || Time.timeScale == 0)
		{
			Console.WriteLine(car.name + " is frozen");
		}
		else
		{
			return car.gameObject;
		}
		return null;
	}

	static void Show(string name)
	{
		GameObject o = Engine.objects.Find(g => g.name == name);
		if (o == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Transform t = o.transform;
		string line = name + ": " + (o.activeSelf ? "active" : "inactive") + " pos " + t.position + " rot " + t.eulerAngles + " scale " + t.localScale;
		Image image = o.GetComponent<Image>();
		tk2dTextMesh text = o.GetComponent<tk2dTextMesh>();
		tk2dClippedSprite sprite = o.GetComponent<tk2dClippedSprite>();
		Rigidbody body = o.GetComponent<Rigidbody>();
		tk2dButton button = o.GetComponent<tk2dButton>();
		RCCCarCamera camera = o.GetComponent<RCCCarCamera>();
		KGFMapSystem map = o.GetComponent<KGFMapSystem>();
		line += image != null ? " alpha " + image.color.a.ToString("F2") : "";
		line += text != null ? " text \"" + text.text + "\"" : "";
		line += sprite != null ? " clip " + sprite.ClipRect.width.ToString("F2") : "";
		line += body != null ? " kinematic " + (body.isKinematic ? "true" : "false") : "";
		line += button != null ? " button " + (button.enabled ? "on" : "off") : "";
		line += camera != null && camera.playerCar != null ? " follows " + camera.playerCar.name : "";
		line += map != null && map.target != null ? " follows " + map.target.name : "";
		Console.WriteLine(line);
	}
}
