// The user's side of the example: input fed to the running scene frame by frame, and the screen
// printed as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player {

	// A scene is first seen after its first frame has run.
	public static bool Load(string scene) {
		if (!Engine.Load(scene)) return false;
		// Engine.Load only builds the scene and wakes its scripts; this frame runs their Start,
		// and the first Update with it, before anything is shown or typed.
		Engine.Frame();
		return true;
	}

	/// <summary>
	/// Runs one frame. Engine.Frame loads any pending scene as its last step, so when the frame
	/// ended in another scene this runs one more frame, giving the new scene its Start just as Load
	/// does.
	/// </summary>
	static void Frame() {
		string scene = Engine.scene;
		Engine.Frame();
		if (Engine.scene != scene) Engine.Frame();
	}

	// Runs one typed command and returns what it prints.
	public static string Run(string line) {
		// Only spaces separate words, and empty entries are dropped, so "click  1 2" with two
		// spaces still has three words. A blank line prints nothing.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// Each word after the command is read as an invariant-culture float, so "1.5" works
		// whatever the system locale. A word that does not parse becomes NaN, which the argument
		// checks below reject.
		float[] n = w.Skip(1).Select(s => { float f; return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN; }).ToArray();
		// A known command whose arguments do not fit breaks out of the switch and gets the
		// unknown-command reply, as does any other first word.
		switch (w[0]) {
			case "click": if (n.Length == 2 && !n.Contains(float.NaN)) { Click(n[0], n[1]); return ""; } break;
			case "drag": if (n.Length == 4 && !n.Contains(float.NaN)) { Drag(n[0], n[1], n[2], n[3]); return ""; } break;
			// Engine.Run steps whole frames of Time.frameLength until the seconds are used up, so
			// "wait 1" runs about 50 frames at the 0.02 frame length.
			case "wait": if (n.Length == 1 && !float.IsNaN(n[0])) { Engine.Run(n[0]); return ""; } break;
			case "press": if (w.Length == 2) return Press(w[1]) ? "" : "can't press " + w[1] + ": no active, interactable button of that name"; break;
			// The value is the remaining words joined by single spaces, so runs of spaces inside
			// it collapse.
			case "pref": if (w.Length >= 3) { Pref(w[1], string.Join(" ", w.Skip(2))); return ""; } break;
			case "load": if (w.Length == 2) return Load(w[1]) ? "" : "no scene named " + w[1]; break;
			// Any words after show are ignored.
			case "show": return Show();
		}
		return "unknown command: " + line.Trim();
	}

	/// <summary>
	/// Holds the button for one frame and releases it on the next, the frame where
	/// Input.GetMouseButtonUp reads true. That second frame goes through Frame, so a scene changed
	/// by the click gets its first frame, and Settle then lets pegs land.
	/// </summary>
	public static void Click(float x, float y) {
		Input.SetMouse(x, y, true);
		Engine.Frame();
		Input.SetMouse(x, y, false);
		Frame();
		Settle();
	}

	/// <summary>
	/// One press frame, then 50 held frames and one release frame. k = min(1, i/25) moves the
	/// pointer in 25 even steps: i = 10 gives k = 0.4, which is 40 percent of the way. The pointer
	/// then holds at the end for 25 more frames.
	/// </summary>
	public static void Drag(float x1, float y1, float x2, float y2) {
		Input.SetMouse(x1, y1, true);
		Engine.Frame();
		for (int i = 1; i <= 50; i++) {
			float k = Math.Min(1f, i / 25f);
			Input.SetMouse(x1 + (x2 - x1) * k, y1 + (y2 - y1) * k, true);
			Engine.Frame();
		}
		Input.SetMouse(x2, y2, false);
		Engine.Frame();
		Settle();
	}

	// Frames run until no body moves any more.
	static void Settle() {
		// Compares body positions across each frame, pairing them by their order in
		// Engine.Objects. It stops once every body moved less than 0.001 units (squared length
		// under 1e-6). A change in the number of bodies counts as movement, and after 300 frames
		// it gives up.
		for (int i = 0; i < 300; i++) {
			Vector3[] before = Bodies();
			Engine.Frame();
			Vector3[] after = Bodies();
			if (before.Length == after.Length && before.Zip(after, (a, b) => a - b).All(d => d.x * d.x + d.y * d.y + d.z * d.z < 1e-6f)) return;
		}
	}

	static Vector3[] Bodies() {
		return Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Rigidbody>() != null).Select(o => o.transform.position).ToArray();
	}

	// Clicks the active, interactable button of that name.
	public static bool Press(string name) {
		// The first active object of that name that carries a Button is used; same-named objects
		// without one are passed over.
		Button button = Engine.Objects.Where(o => o.activeInHierarchy && o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
		if (button == null || !button.interactable) return false;
		// Calls the listeners directly, with no pointer input, then runs a frame that also follows
		// a scene change.
		button.onClick.Invoke();
		Frame();
		return true;
	}

	// A saved value from earlier play: whole numbers as Int, else String.
	public static void Pref(string key, string value) {
		int i;
		// "12" or "-3" is stored with SetInt; "1.5", "12abc" or any other word goes to SetString.
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
		else PlayerPrefs.SetString(key, value);
	}

	public static string Show() {
		// One line per recognised component of each active object, in Engine.Objects order, then
		// the open panels, the board and the saved prefs.
		StringBuilder s = new StringBuilder("scene " + Engine.scene + "\n");
		GameObject[] live = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		foreach (GameObject o in live) {
			string name = o.name;
			Text text = o.GetComponent<Text>();
			if (text != null) s.AppendLine("text " + name + ": " + text.text);
			Button button = o.GetComponent<Button>();
			if (button != null) s.AppendLine("button " + name + ": " + (button.interactable ? "can press" : "locked"));
			Image image = o.GetComponent<Image>();
			if (image != null) s.AppendLine("image " + name + ": " + (image.sprite == null ? "none" : image.sprite.name) + ", alpha " + image.color.a.ToString(CultureInfo.InvariantCulture));
			SpriteRenderer picture = o.GetComponent<SpriteRenderer>();
			if (picture != null) s.AppendLine("picture " + name + ": " + (picture.sprite == null ? "none" : picture.sprite.name));
			Scrollbar bar = o.GetComponent<Scrollbar>();
			if (bar != null) s.AppendLine("bar " + name + ": " + bar.size.ToString("0.00", CultureInfo.InvariantCulture));
			// Figures are the zombie and ghost children built by Scenes.Figure, so the parent
			// named is their peg. The turn is the y angle rounded to whole degrees.
			if (o.GetComponent<RandomZombie>() != null || o.GetComponent<RandomGhost>() != null) {
				s.Append("figure " + o.transform.parent.name + " " + name + ": turn " + o.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture));
				// Each material adds its colour, and a glow part only when its _EmissionColor is
				// not exactly black.
				foreach (Material m in o.GetComponent<Renderer>().materials)
					s.Append(", " + m.name + " " + m.color + (m.GetColor("_EmissionColor") == Color.black ? "" : " glow " + m.GetColor("_EmissionColor")));
				s.AppendLine();
			}
		}
		// Names with Panel anywhere or Popup at the start. Popups are built inactive, so they
		// appear here only while shown.
		string[] up = live.Where(o => o.name.Contains("Panel") || o.name.StartsWith("Popup")).Select(o => o.name).ToArray();
		if (up.Length > 0) s.AppendLine("up: " + string.Join(", ", up));
		string board = Board(live);
		if (board != null) s.Append("board (o peg, O raised peg, * lit slot, . empty):\n" + board);
		s.Append("saved: " + string.Join(" ", PlayerPrefs.Saved()));
		return s.ToString();
	}

	// The cells of a board, top line y = 6 first.
	public static string Board(GameObject[] live = null) {
		live = live ?? Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		// Slots are layer 8 objects with a collider. A scene without them, such as the menus, has
		// no board, and Show prints none.
		GameObject[] slots = live.Where(o => o.layer == 8 && o.GetComponent<Collider>() != null).ToArray();
		if (slots.Length == 0) return null;
		StringBuilder s = new StringBuilder();
		// Seven rows from y = 6 down to 0 and seven columns x = 0 to 6, where a cell's y is world
		// z, as At checks.
		for (int y = 6; y >= 0; y--) {
			for (int x = 0; x < 7; x++) {
				GameObject slot = slots.FirstOrDefault(o => At(o, x, y));
				GameObject peg = live.FirstOrDefault(o => o.layer == 10 && o.GetComponent<Collider>() != null && At(o, x, y));
				// A blank marks a cell with no slot, outside the cross. A peg is any layer 10
				// object with a collider in the cell: it shows "O" when its root stands above 0.6
				// and "o" otherwise, so a board peg resting at 0.5 gives "o". An empty slot shows
				// "*" when its renderer is on, else ".".
				char cell = slot == null ? ' ' : peg != null ? (Root(peg).transform.position.y > 0.6f ? 'O' : 'o') : slot.GetComponent<Renderer>().enabled ? '*' : '.';
				s.Append(cell).Append(x < 6 ? " " : "\n");
			}
		}
		return s.ToString();
	}

	/// <summary>
	/// True when the object's world x and z are each less than half a unit from the cell, so x 2.4
	/// lies in column 2, and x 2.5 lies in neither column 2 nor column 3.
	/// </summary>
	static bool At(GameObject o, int x, int y) {
		return Math.Abs(o.transform.position.x - x) < 0.5f && Math.Abs(o.transform.position.z - y) < 0.5f;
	}

	/// <summary>
	/// Walks up to the top ancestor, so a match figure is measured by its peg object's height.
	/// </summary>
	static GameObject Root(GameObject o) {
		while (o.transform.parent != null) o = o.transform.parent.gameObject;
		return o;
	}
}
