// Stand-in for the game engine's runtime (UnityEngine): the frame loop that calls the scripts,
// scenes loaded by name from a table the host fills, input, time, screen, application, resources
// read from Resources/, and PlayerPrefs kept in a file. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public const float step = 1f / 30f;
	public static readonly List<GameObject> objects = new List<GameObject>();
	// Scene name to the function that builds its objects (the host's scene table).
	public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	public static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
	public static readonly List<string> errors = new List<string>();
	public static bool quit;
	private static string pendingLevel;
	private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	public static void Add(GameObject go) {
		objects.Add(go);
		foreach (Component c in go.components.ToList()) Awake(c);
		foreach (Transform child in go.transform.children) Add(child.gameObject);
	}
	public static void Remove(GameObject go) {
		objects.Remove(go);
		foreach (Transform child in go.transform.children) Remove(child.gameObject);
	}
	internal static void Awake(Component c) { if (c is MonoBehaviour) Invoke(c, "Awake", new object[0]); }

	private static MethodInfo Method(Type t, string name, int argc) {
		string key = t.FullName + "." + name + "/" + argc;
		MethodInfo found;
		if (methods.TryGetValue(key, out found)) return found;
		for (Type k = t; k != null && found == null; k = k.BaseType)
			found = k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
		return methods[key] = found;
	}
	private static void Invoke(object target, string name, object[] args) {
		MethodInfo m = Method(target.GetType(), name, args.Length);
		if (m == null) return;
		try {
			object r = m.Invoke(target, args);
			if (r is IEnumerator) coroutines.Add((IEnumerator)r);
		} catch (TargetInvocationException e) {
			// As in the engine, a script's exception is logged and the frame goes on.
			errors.Add(e.InnerException.ToString());
			Console.Error.WriteLine("error: " + (Debug.quiet ? e.InnerException.Message : e.InnerException.ToString()));
		}
	}
	internal static void Send(GameObject go, string name, object[] args) {
		foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Invoke(mb, name, args);
	}
	private static void CallAll(string name) {
		foreach (GameObject go in objects.ToList())
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
				if (!objects.Contains(go) || !mb.enabled) continue;
				if (!mb.started) { mb.started = true; Invoke(mb, "Start", new object[0]); }
				Invoke(mb, name, new object[0]);
			}
	}

	public static void LoadLevel(string name) { pendingLevel = name; }

	private static void Load(string name) {
		foreach (GameObject go in objects.ToList()) if (!go.keepOnLoad) objects.Remove(go);
		coroutines.Clear();
		Application.loadedLevelName = name;
		Action build;
		if (!scenes.TryGetValue(name, out build)) { errors.Add("no scene " + name); Console.Error.WriteLine("error: no scene " + name); return; }
		build();
	}

	// One frame: the scene asked for in the last frame loads, then new scripts start, Update,
	// coroutines and OnGUI.
	public static void Frame() {
		// Every frame advances time, realtimeSinceStartup included, by exactly 1/30 s whatever the
		// wall clock did, so a run repeats; in Unity deltaTime varies and realtimeSinceStartup
		// follows real time.
		Time.deltaTime = step;
		Time.time += step;
		Time.realtimeSinceStartup += step;
		if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; Load(l); }
		CallAll("Update");
		foreach (IEnumerator c in coroutines.ToList()) if (!c.MoveNext()) coroutines.Remove(c);
		GUI.drawn.Clear();
		GUI.matrix = Matrix4x4.identity;
		GUI.color = Color.white;
		CallAll("OnGUI");
		Input.EndFrame();
	}
}

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	private static bool down, held, up;
	internal static Vector2 guiMouse, guiMouseDown;
	internal static bool clickUsed;
	/// <summary>
	/// A fixed reading, as of a device lying flat face up; unlike Unity on a device, nothing here
	/// changes it.
	/// </summary>
	public static Vector3 acceleration = new Vector3(0, 0, -1);
	private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

	// The host's side: the pointer (one finger or the mouse) in GUI coordinates, origin top left.
	public static void Press(float x, float y) { guiMouse = guiMouseDown = new Vector2(x, y); down = held = true; }
	public static void Move(float x, float y) { guiMouse = new Vector2(x, y); }
	public static void Release(float x, float y) { guiMouse = new Vector2(x, y); held = false; up = true; }
	public static void PressKey(KeyCode k) { keysHeld.Add(k); }
	public static void ReleaseKey(KeyCode k) { keysHeld.Remove(k); keysUp.Add(k); }
	internal static void EndFrame() { down = up = clickUsed = false; keysUp.Clear(); }

	public static Vector3 mousePosition { get { return new Vector3(guiMouse.x, Screen.height - guiMouse.y, 0); } }
	public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
	public static bool GetMouseButton(int b) { return b == 0 && held; }
	public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
	public static bool GetKey(KeyCode k) { return keysHeld.Contains(k); }
	public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
	/// <summary>
	/// The pointer counts as one touch while held and in the frame it is let go; Unity counts no
	/// touches for a mouse.
	/// </summary>
	public static int touchCount { get { return held || up ? 1 : 0; } }
	public static Touch GetTouch(int i) {
		// The index is ignored, and the phase never becomes Moved even after Move shifts the
		// pointer.
		return new Touch { position = mousePosition, phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Stationary };
	}
}

public static class Time {
	public static float time, realtimeSinceStartup, deltaTime;
}

public static class Screen {
	public static int width = 960, height = 540;
}

public static class Application {
	public static RuntimePlatform platform = RuntimePlatform.Android;
	public static string loadedLevelName = string.Empty;
	public static int targetFrameRate;
	public static readonly List<string> openedUrls = new List<string>();
	public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	/// <summary>
	/// The address is only added to openedUrls; no browser opens, as it would in Unity.
	/// </summary>
	public static void OpenURL(string url) { openedUrls.Add(url); }
	public static void Quit() { Engine.quit = true; }
}

public static class Resources {
	public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
	private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

	public static Object Load(string path) {
		Object o;
		if (cache.TryGetValue(path, out o)) return o;
		string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
		string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
		if (file != null) o = Read(file, path);
		return cache[path] = o;
	}
	public static Object Load(string path, Type type) {
		Object o = Load(path);
		return o != null && type.IsInstanceOfType(o) ? o : null;
	}
	public static Object[] LoadAll(string folder, Type type) {
		string dir = Path.Combine(root, folder);
		if (!Directory.Exists(dir)) return new Object[0];
		return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
			.Select(f => Load(folder + "/" + Path.GetFileNameWithoutExtension(f), type)).Where(o => o != null).ToArray();
	}
	private static Object Read(string file, string path) {
		byte[] data = File.ReadAllBytes(file);
		Object o;
		switch (Path.GetExtension(file)) {
			case ".png": o = Texture2DFromPng(data); break;
			case ".skin": o = new GUISkin(System.Text.Encoding.UTF8.GetString(data)); break;
			case ".font": o = new Font(); break;
			case ".wav": o = new AudioClip(); break;
			default: o = new TextAsset { bytes = data }; break;
		}
		o.name = path;
		return o;
	}
	internal static Texture2D Texture2DFromPng(byte[] d) {
		// The size is read from the image header; the pixels are not needed.
		if (d.Length < 24) return null;
		return new Texture2D { width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19], height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23] };
	}
}

public static class PlayerPrefs {
	public static string path = "playerprefs.txt";
	private static Dictionary<string, string> values;
	private static Dictionary<string, string> Values {
		get {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
			return values;
		}
	}
	// Forgets what was read, so the next call reads the file again, as after a restart.
	public static void Reload() { values = null; }
	public static int GetInt(string key, int def) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : def; }
	public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
	public static string GetString(string key, string def) { string v; return Values.TryGetValue(key, out v) ? v : def; }
	public static void SetString(string key, string value) { Values[key] = value; }
	public static bool HasKey(string key) { return Values.ContainsKey(key); }
	public static void DeleteKey(string key) { Values.Remove(key); }
	/// <summary>
	/// The file is written only here; Unity also writes preferences when the application quits,
	/// which Quit does not do in this code.
	/// </summary>
	public static void Save() { File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value)); }
}

// Downloads a picture over HTTP; here it answers at once, with no texture when the address fails.
public class WWW {
	public bool isDone = true;
	public Texture2D texture;
	public string error;
	public WWW(string url) {
		try {
			using (var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) })
				texture = Resources.Texture2DFromPng(client.GetByteArrayAsync(url).Result);
			// Named by its file, so that what the GUI draws can be told apart.
			if (texture != null) texture.name = Path.GetFileName(new Uri(url).AbsolutePath);
		} catch (Exception e) { error = e.Message; }
	}
}
}
