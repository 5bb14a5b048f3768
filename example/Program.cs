// The host: does Unity's part for the game's scripts. It starts the stand-in engine on a scene, runs frames,
// and takes the player's input and the physics contacts as typed commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Reads commands from standard input until it ends; the first argument names the starting
	/// scene, and "Default" is used when there is none.
	/// </summary>
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Default");
		string line;
		while ((line = Console.ReadLine()) != null) Host.Run(line);
	}
}

public static class Host
{
	/// <summary>A new start of the game on a scene.</summary>
	public static void Start(string scene)
	{
		// Engine.Reset runs first so that a restart clears the objects, time, input, prefs and
		// audio state. SceneBuilder must be set before LoadFirstScene, because LoadFirstScene
		// calls it straight away.
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadFirstScene(scene);
	}

	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		// Anything after '#' is dropped and the rest is split on spaces and tabs. A line holding
		// only a comment or blanks therefore does nothing and is not echoed.
		string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Engine.Print("> " + string.Join(" ", words));
		// Any exception from a command is printed, and the next line still runs. Examples are a
		// missing word, a bad number or an object that is not found.
		try { Execute(words); }
		catch (Exception e) { Engine.Print("error: " + e.Message); }
	}

	static void Execute(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				// The time is in seconds and becomes a rounded count of frames. At a 0.02 s step,
				// "wait 1" runs 50 frames; zero or a negative time runs none.
				for (int i = (int)Math.Round(Number(w[1]) / Time.fixedDeltaTime); i > 0; i--) Engine.Frame();
				break;
			case "click":
				GameObject clicked = Find(w[1]);
				Button button = clicked.GetComponent<Button>();
				// A click on an object with no Button sends OnMouseDown. A Button that is not
				// interactable or not enabled ignores the click without a message. The calls are
				// copied to a list first, so a call that changes onClick cannot break the loop.
				if (button == null) clicked.SendMessage("OnMouseDown");
				else if (button.interactable && button.enabled) foreach (var call in button.onClick.ToList()) call.Invoke();
				break;
			case "press":
			case "release":
				Button hold = Find(w[1]).GetComponent<Button>();
				// These run the button's down or up calls without checking interactable.
				foreach (var call in (w[0] == "press" ? hold.down : hold.up).ToList()) call.Invoke();
				break;
			case "key":
				// Any third word other than "down" releases the key, as in "key Space up".
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down");
				break;
			case "swipe":
				Vector2 from = new Vector2(Number(w[1]), Number(w[2])), to = new Vector2(Number(w[3]), Number(w[4]));
				Touch(TouchPhase.Began, from);
				// A swipe takes six frames: Began, then four Moved steps, then Ended. From (0,0)
				// to (100,0), the moves fall at x 20, 40, 60 and 80.
				for (int i = 1; i <= 4; i++) Touch(TouchPhase.Moved, from + (to - from) * (i / 5f));
				Touch(TouchPhase.Ended, to);
				break;
			case "type":
				// The remaining words are joined by single spaces, so extra spacing in the command
				// is lost.
				Find(w[1]).GetComponent<Text>().text = string.Join(" ", w.Skip(2));
				break;
			case "contact":
			case "trigger":
				GameObject a = Find(w[1]), b = Find(w[2]);
				// The phase word has its first letter raised. "contact A B enter" sends
				// OnCollisionEnter2D, and "trigger A B exit" sends OnTriggerExit2D.
				string message = "On" + (w[0] == "contact" ? "Collision" : "Trigger") + char.ToUpper(w[3][0]) + w[3].Substring(1) + "2D";
				// Each side receives the other: a Collision2D for a contact, or the other's
				// Collider2D for a trigger, which throws if that collider is missing.
				a.SendMessage(message, w[0] == "contact" ? new Collision2D(b) : (object)Collider(b));
				b.SendMessage(message, w[0] == "contact" ? new Collision2D(a) : (object)Collider(a));
				break;
			case "move":
				Transform t = Find(w[1]).transform;
				// z is kept unless a fourth number is given.
				t.position = new Vector3(Number(w[2]), Number(w[3]), w.Length > 4 ? Number(w[4]) : t.position.z);
				break;
			case "show":
				// The words after "show" form one name or path, which may contain spaces. With no
				// words, every active root is listed with its tree.
				if (w.Length > 1) Show(Find(string.Join(" ", w.Skip(1))), 0);
				else foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null).ToList()) Show(root, 0);
				break;
			case "prefs":
				foreach (var p in PlayerPrefs.All())
					Engine.Print(p.Key + " = " + (p.Value is float f ? f.ToString(CultureInfo.InvariantCulture) : p.Value));
				break;
			default:
				Engine.Print("unknown command: " + w[0]);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		return Engine.FindPath(name) ?? throw new Exception("no active object " + name);
	}

	static Collider2D Collider(GameObject go)
	{
		return go.GetComponent<Collider2D>() ?? throw new Exception(go.name + " has no Collider2D");
	}

	static void Touch(TouchPhase phase, Vector2 position)
	{
		// Finger id 1 is used on every call, so scripts see the swipe as one touch. Each call sets
		// the touch for one frame.
		Input.SetTouches(new Touch { fingerId = 1, phase = phase, position = position });
		Engine.Frame();
	}

	static void Show(GameObject go, int depth)
	{
		string line = new string(' ', depth * 2) + go.name + (go.tag != "Untagged" ? " #" + go.tag : "");
		// An x scale under 0.01 counts as hidden, which covers UITween's resting scale of 0.001.
		if (go.transform.localScale.x < 0.01f) line += " (hidden)";
		Text text = go.GetComponent<Text>();
		if (text != null) line += " \"" + text.text + "\"";
		// The image is the first Graphic that is not a Text. It is reported only when it is
		// disabled, partly filled, partly transparent, or has red below 1 (shown as grey).
		Graphic image = go.GetComponents<Graphic>().FirstOrDefault(g => !(g is Text));
		if (image != null)
		{
			float fill = image is Image filled ? filled.fillAmount : 1;
			string state = (image.enabled ? "" : " off") + (fill < 1 ? " fill=" + fill.ToString("0.00", CultureInfo.InvariantCulture) : "")
				+ (image.color.a < 1 ? " alpha=" + image.color.a.ToString("0.##", CultureInfo.InvariantCulture) : "") + (image.color.r < 1 ? " grey" : "");
			if (state != "") line += " [image" + state + "]";
		}
		// Size is printed only when it differs from 100 x 100.
		if (go.transform is RectTransform rt && (rt.sizeDelta.x != 100 || rt.sizeDelta.y != 100))
			line += " size=" + rt.sizeDelta.x.ToString("0.#", CultureInfo.InvariantCulture) + "x" + rt.sizeDelta.y.ToString("0.#", CultureInfo.InvariantCulture);
		Button button = go.GetComponent<Button>();
		if (button != null) line += button.interactable ? " [button]" : " [button off]";
		if (go.GetComponent<Collider2D>() != null || go.GetComponent<Rigidbody2D>() != null || go.GetComponent<Camera>() != null)
			line += string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##})", go.transform.position.x, go.transform.position.y);
		Vector3 angles = go.transform.localEulerAngles;
		// w is ±1 only when there is no rotation. For example, a 90 degree turn about z has w near
		// 0.707, so its Euler angles are printed.
		if (go.transform.localRotation.w < 0.99999f && go.transform.localRotation.w > -0.99999f)
			line += string.Format(CultureInfo.InvariantCulture, " rot=({0:0}, {1:0}, {2:0})", angles.x, angles.y, angles.z);
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		// Velocity and spin are printed only for the body tagged Player.
		if (body != null && go.tag == "Player")
			line += string.Format(CultureInfo.InvariantCulture, " velocity=({0:0.##}, {1:0.##}) spin={2:0.##}", body.velocity.x, body.velocity.y, body.angularVelocity);
		foreach (WheelJoint2D joint in go.GetComponents<WheelJoint2D>())
			line += string.Format(CultureInfo.InvariantCulture, " motor={0:0}/{1:0}", joint.motor.motorSpeed, joint.motor.maxMotorTorque);
		ParticleSystem particles = go.GetComponent<ParticleSystem>();
		if (particles != null && particles.isPlaying) line += " (playing)";
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) line += string.Format(CultureInfo.InvariantCulture, " pitch={0:0.##}", audio.pitch);
		Engine.Print(line);
		// Inactive children are skipped, together with everything under them.
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1);
	}
}
