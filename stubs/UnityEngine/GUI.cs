// Stand-in for the game engine's immediate-mode GUI (UnityEngine.GUI): nothing is rendered; each
// call is recorded for the frame, in screen coordinates with GUI.matrix applied, and GUI.Button
// answers true when this frame's click ends inside its rect.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class GUIStyleState {
	public Texture2D background;
	public Color textColor = Color.black;
}

public class RectOffset { public int left, right, top, bottom; }

public class GUIStyle {
	public string name = string.Empty;
	public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
	public RectOffset padding = new RectOffset();
	public Font font;
	public TextAnchor alignment = TextAnchor.UpperLeft;
	public bool wordWrap;
	// A string stands for the current skin's style of that name.
	public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
}

// A skin is a text asset: one style a line, its name and, optionally, its background texture.
public class GUISkin : Object {
	public Font font;
	private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
	internal GUISkin(string text) {
		foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
			string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			GUIStyle st = new GUIStyle { name = parts[0] };
			if (parts.Length > 1) st.normal.background = st.hover.background = st.active.background = st.focused.background = Resources.Load(parts[1]) as Texture2D;
			styles[parts[0]] = st;
		}
	}
	public GUIStyle GetStyle(string styleName) {
		GUIStyle st;
		if (!styles.TryGetValue(styleName, out st)) styles[styleName] = st = new GUIStyle { name = styleName };
		return st;
	}
}

public static class GUI {
	public static GUISkin skin;
	public static Color color = Color.white;
	public static Matrix4x4 matrix = Matrix4x4.identity;
	// What the GUI drew in the current frame, one line an item.
	public static List<string> drawn = new List<string>();

	internal static Rect ToScreen(Rect r) {
		Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0));
		return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
	}
	private static string Name(Texture t) { return t == null ? "(none)" : t.name; }
	private static void Record(string what, Rect r) { drawn.Add(what + " " + ToScreen(r) + (color.a < 0.99f ? " alpha " + color.a.ToString("0.0") : string.Empty)); }

	public static void Label(Rect r, string text) { Label(r, text, skin == null ? new GUIStyle() : skin.GetStyle("label")); }
	public static void Label(Rect r, string text, GUIStyle style) {
		if (string.IsNullOrEmpty(text)) { if (style.normal.background != null) Record("image " + style.normal.background.name, r); }
		else Record("label \"" + text.Replace("\n", "\\n") + "\"", r);
	}
	public static bool Button(Rect r, string text, GUIStyle style) {
		Record(string.IsNullOrEmpty(text) ? "button <" + (style.normal.background != null ? style.normal.background.name : style.name) + ">" : "button \"" + text + "\"", r);
		Rect s = ToScreen(r);
		if (Input.clickUsed || !Input.GetMouseButtonUp(0) || !s.Contains(Input.guiMouse) || !s.Contains(Input.guiMouseDown)) return false;
		Input.clickUsed = true;
		return true;
	}
	public static void DrawTexture(Rect r, Texture t) { DrawTexture(r, t, ScaleMode.StretchToFill); }
	public static void DrawTexture(Rect r, Texture t, ScaleMode mode) { Record("texture " + Name(t), r); }
}
}
