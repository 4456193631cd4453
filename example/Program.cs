// The start: runs the game on the engine stand-in and plays it from commands read on stdin, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Look lists only objects within this distance of the player, or of the world origin when no
	/// player object is found.
	/// </summary>
	const float LookRadius = 16f;
	/// <summary>
	/// Every number is parsed and printed with the invariant culture, so "0.5" reads the same under
	/// any machine locale and output decimals use a dot.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Holds the scene index Frame last reported; starting at -1 makes the first Frame print the
	/// banner for whatever scene is loaded.
	/// </summary>
	static int level = -1;

	/// <summary>
	/// Printed once at start and again whenever Command returns false, which covers an unknown verb
	/// or numbers that fail to parse.
	/// </summary>
	const string Commands = @"commands, one a line:
  hold NAME | release NAME | press NAME   buttons and keys (press: down for one frame), e.g. press Activate
  axis NAME VALUE                         e.g. axis Horizontal 1 (right), axis Vertical 0
  mouse X Y                               pointer in screen pixels, y up from the bottom
  click TEXT [N]                          the N-th button with that text, next frame (click """" 2: the 2nd with no text)
  click [ICON] [N]                        the icon button showing that texture on the last screen, e.g. click [Iron Sword]
  type TEXT                               text for the next text field
  slider VALUE [VALUE...]                 values for the next sliders drawn, in order, e.g. slider 0.5 (the Options volume)
  wait SECONDS                            run the game
  screen                                  what the last frame drew
  look                                    things near the player and the player's state
  quit";

	// An optional argument seeds Random, so a session replays the same way.
	public static void Main(string[] args)
	{
		// A first argument that is not an integer is ignored and Random keeps its default seed.
		if (args.Length > 0 && int.TryParse(args[0], out int seed)) UnityEngine.Random.seed = seed;
		// Saved preferences go to a file in the working directory, so sessions started from the
		// same folder share one save.
		PlayerPrefs.FilePath = Path.Combine(Directory.GetCurrentDirectory(), "savegame.prefs");
		Debug.Logger = line => Console.WriteLine("log: " + line);
		// Setup must run and SceneBuilder must be set before LoadLevel(0), because loading a level
		// calls Scenes.Build through Engine.SceneBuilder.
		Scenes.Setup();
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel(0);
		// One frame runs before the first command, so the title's scene banner prints and the
		// title GUI has been drawn for a first "screen".
		Frame();
		Console.WriteLine(Commands);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// When commands come from a file or pipe, each one is echoed so the transcript shows
			// it next to its output.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			if (line == "quit") break;
			if (!Command(line)) Console.WriteLine(Commands);
		}
	}

	static bool Command(string line)
	{
		// A null separator array splits on whitespace, and the limit of 2 keeps everything after
		// the verb in one piece, so names with spaces survive; the caller skips blank lines, so
		// w[0] exists.
		string[] w = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0].ToLowerInvariant())
		{
			case "hold": Input.SetButton(rest, true); break;
			case "release": Input.SetButton(rest, false); break;
			case "press": Input.Press(rest); break;
			case "axis":
			{
				// The value is the last word and the name is everything before it, so an axis name
				// may contain spaces; "axis Horizontal 1" gives name "Horizontal" and value 1, and
				// a missing value returns false.
				int cut = rest.LastIndexOf(' ');
				if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, Inv, out float v)) return false;
				Input.SetAxis(rest.Substring(0, cut).Trim(), v);
				break;
			}
			case "mouse":
			{
				string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, Inv, out float x) || !float.TryParse(xy[1], NumberStyles.Float, Inv, out float y)) return false;
				Input.SetMouse(x, y);
				break;
			}
			case "click":
			{
				// A trailing integer after a space is read as N: "click Okay 2" gives n = 2 and
				// text "Okay", while "click 2" has no space, so it clicks the first control
				// labelled "2".
				int n = 1, cut = rest.LastIndexOf(' ');
				// For click "" 2 the cut falls after the quotes, N becomes 2, and Unquote then
				// turns the remaining pair of quotes into the empty text.
				if (cut > 0 && int.TryParse(rest.Substring(cut + 1), out int k)) { n = k; rest = rest.Substring(0, cut).Trim(); }
				if (rest.StartsWith("[") && rest.EndsWith("]")) ClickIcon(rest.Substring(1, rest.Length - 2), n);
				else GUI.QueueClick(Unquote(rest), n);
				break;
			}
			case "type": GUI.QueueText(Unquote(rest)); break;
			case "slider":
			{
				string[] vs = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// Every value is checked before any is queued, so one bad number leaves the slider
				// queue untouched.
				if (vs.Length == 0 || !vs.All(t => float.TryParse(t, NumberStyles.Float, Inv, out float _))) return false;
				foreach (string t in vs) GUI.QueueSlider(float.Parse(t, NumberStyles.Float, Inv));
				break;
			}
			case "wait":
			{
				if (!float.TryParse(rest, NumberStyles.Float, Inv, out float s)) return false;
				// The 1e-4 keeps float error from adding a frame when SECONDS is an exact multiple
				// of the step: with a step of 0.02, "wait 1" gives 50 frames, and "wait 0" still
				// runs one.
				int frames = Math.Max(1, (int)Math.Ceiling(s / Engine.Step - 1e-4));
				for (int i = 0; i < frames; i++) Frame();
				// Returns here so the shared Frame after the switch does not add one more frame to
				// the wait.
				return true;
			}
			case "screen": PrintScreen(); break;
			case "look": Look(); break;
			default: return false;
		}
		// Every other accepted command, "screen" and "look" included, advances one frame, so
		// queued presses, clicks, text and slider values take effect.
		Frame();
		return true;
	}

	// click [ICON] N: the N-th icon button (no text) showing that texture in the last frame, clicked by its
	// place among the buttons with no text.
	static void ClickIcon(string icon, int n)
	{
		// The index into this list is the place among text-less buttons and toggles that
		// QueueClick("", n) counts by, so i + 1 selects the same control.
		List<GUI.Control> blank = GUI.Drawn.Where(c => Clickable(c) && string.IsNullOrEmpty(c.Text)).ToList();
		int found = 0;
		// A button counts as showing the icon when a Texture control with that name starts at the
		// same point; found counts such matches, so N picks among several buttons with the same
		// icon.
		for (int i = 0; i < blank.Count; i++)
			if (GUI.Drawn.Any(d => d.Kind == "Texture" && d.Text == icon && Same(d.Rect, blank[i].Rect)) && ++found == n)
			{
				GUI.QueueClick("", i + 1);
				return;
			}
		Console.WriteLine("  (no icon button [" + icon + "] on the last screen)");
	}

	/// <summary>
	/// Strips only one pair of surrounding double quotes: a lone quote is kept and `""` becomes the
	/// empty text.
	/// </summary>
	static string Unquote(string s) { return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

	// One frame, then what the host notices: clicks that found no control, a new scene.
	static void Frame()
	{
		Engine.Frame();
		// GUI.Unmatched lists the queued click texts that no control took during this frame.
		foreach (string text in GUI.Unmatched) Console.WriteLine("  (no control \"" + text + "\" to click)");
		if (Application.loadedLevel != level)
		{
			level = Application.loadedLevel;
			// Scene 0 is labelled title, 3 end, and every other index world.
			Console.WriteLine("  [scene " + level + (level == 0 ? ": title" : level == 3 ? ": end" : ": world") + "]");
		}
	}

	// The last frame's GUI, one control a line. Controls sharing a text are numbered as click counts them;
	// an icon button (no text) shows the texture drawn on it.
	static void PrintScreen()
	{
		List<GUI.Control> drawn = GUI.Drawn.ToList();
		var total = new Dictionary<string, int>();
		// The first pass counts clickable controls per text, with null text counted as empty, so
		// the second pass knows which texts need a number.
		foreach (GUI.Control c in drawn) if (Clickable(c)) total[c.Text ?? ""] = total.TryGetValue(c.Text ?? "", out int t) ? t + 1 : 1;
		var seen = new Dictionary<string, int>();
		foreach (GUI.Control c in drawn)
		{
			string text = c.Text ?? "";
			// Unnamed textures are skipped; named ones are listed, and they also label the icon
			// buttons below.
			if (c.Kind == "Texture" && text.Length == 0) continue;
			string extra = "";
			if (Clickable(c))
			{
				seen[text] = seen.TryGetValue(text, out int s) ? s + 1 : 1;
				// The number appears only for shared texts and counts in drawing order, which
				// matches the N that "click TEXT N" expects.
				if (total[text] > 1) extra = " #" + seen[text];
				if (text.Length == 0)
				{
					// Uses the same Same() match as ClickIcon, so the name shown in brackets is
					// exactly what "click [NAME]" will find.
					GUI.Control icon = drawn.FirstOrDefault(d => d.Kind == "Texture" && !string.IsNullOrEmpty(d.Text) && Same(d.Rect, c.Rect));
					if (icon != null) extra += " [" + icon.Text + "]";
				}
			}
			Console.WriteLine("  " + c.Kind.PadRight(9) + " " + Show(c.Rect).PadRight(24) + " \"" + Flat(text) + "\"" + extra);
		}
	}

	static bool Clickable(GUI.Control c) { return c.Kind == "Button" || c.Kind == "Toggle"; }
	/// <summary>
	/// Compares only the top-left corner within half a pixel; width and height are ignored.
	/// </summary>
	static bool Same(Rect a, Rect b) { return Math.Abs(a.x - b.x) < 0.5f && Math.Abs(a.y - b.y) < 0.5f; }
	static string Show(Rect r) { return "(" + N(r.x) + "," + N(r.y) + " " + N(r.width) + "x" + N(r.height) + ")"; }
	/// <summary>
	/// Coordinates of a million or more print as "big" to keep columns narrow; others are rounded
	/// to whole pixels.
	/// </summary>
	static string N(float f) { return Math.Abs(f) >= 1e6f ? "big" : Math.Round(f).ToString(Inv); }

	static string Flat(string s)
	{
		s = s.Replace("\r", "").Replace("\n", " / ");
		// Long text becomes 157 characters plus "...", so the result never exceeds 160.
		return s.Length > 160 ? s.Substring(0, 157) + "..." : s;
	}

	// What a renderer would show: things (with a renderer, collider, light or particles) near the player,
	// nearest first, and the player's state as the HUD's bars and labels give it.
	static void Look()
	{
		// The player is found by name first and by the Player tag second; with neither, distances
		// are measured from the origin.
		GameObject player = GameObject.Find("AvatarContainer") ?? GameObject.FindGameObjectWithTag("Player");
		Vector3 at = player ? player.transform.position : Vector3.zero;
		Console.WriteLine("  scene " + Application.loadedLevel + ", time " + Time.time.ToString("0.00", Inv) + (Time.timeScale == 0 ? " (paused)" : ""));
		if (player)
		{
			Controls c = player.GetComponent<Controls>();
			Console.WriteLine("  " + player.name + " \"" + c.playerName + "\" at " + P(at) + (c.bDead ? "  DEAD" : ""));
			Console.WriteLine("  health " + R(c.health) + "/" + c.healthMax + "  mana " + R(c.mana) + "/" + c.manaMax + "  stamina " + R(c.stat_stamina_current) + "/" + c.stat_stamina
				+ "  coins " + c.coins + "  level " + c.level + "  experience " + c.experience.ToString("0.##", Inv) + "/" + c.ExperienceNextLevel + (c.StatPoints > 0 ? "  stat points " + c.StatPoints : ""));
			Console.WriteLine("  weapon " + ItemName(c.Inventory_Weapon) + "  ammo " + ItemName(c.Inventory_Ammo) + "  quick spell " + (c.QuickSpell ? c.QuickSpell.SpellName : "-")
				+ "  inventory: " + string.Join(", ", c.Inventory.Where(i => i).Select(i => i.GetComponent<Item>().itemName + " x" + i.GetComponent<Item>().Amount)));
		}
		// Only active root objects other than the player are listed, so the player's cameras and
		// swing colliders never appear; the list is sorted nearest first.
		var near = Engine.SceneObjects
			.Where(g => g != player && g.activeInHierarchy && g.transform.parent == null && Shown(g) && Vector3.Distance(g.transform.position, at) <= LookRadius)
			.OrderBy(g => Vector3.Distance(g.transform.position, at));
		foreach (GameObject g in near)
		{
			EnemyAI ai = g.GetComponent<EnemyAI>();
			// Anything with an EnemyAI shows its health or that it is dead; other objects show no
			// state.
			string state = ai ? (ai.bDead ? "  dead" : "  health " + R(ai.health) + "/" + ai.healthMax) : "";
			Console.WriteLine("    " + g.name + (g.tag != "Untagged" ? " [" + g.tag + "]" : "") + " at " + P(g.transform.position)
				+ "  " + Vector3.Distance(g.transform.position, at).ToString("0.0", Inv) + " away" + state);
		}
	}

	/// <summary>
	/// Each GetComponent result converts to a bool through Unity's object test, so a missing
	/// component counts as false.
	/// </summary>
	static bool Shown(GameObject g) { return g.GetComponent<Renderer>() || g.GetComponent<Collider>() || g.GetComponent<Light>() || g.GetComponent<ParticleSystem>(); }
	/// <summary>
	/// Stack counts are shown only for stackable items; an empty slot prints "-".
	/// </summary>
	static string ItemName(GameObject g) { return g ? g.GetComponent<Item>().itemName + (g.GetComponent<Item>().bStackable ? " x" + g.GetComponent<Item>().Amount : "") : "-"; }
	/// <summary>
	/// Math.Round rounds halves to even, so 2.5 prints as 2 and 3.5 as 4.
	/// </summary>
	static string R(float f) { return Math.Round(f).ToString(Inv); }
	static string P(Vector3 v) { return "(" + v.x.ToString("0.0", Inv) + ", " + v.y.ToString("0.0", Inv) + ", " + v.z.ToString("0.0", Inv) + ")"; }
}
