// Stand-in for the game engine's object model (UnityEngine): game objects, components and the
// script base class. Only the members the game calls. Scripts' magic methods are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	private string objectName = string.Empty;
	// A component answers its object's name, as in the engine.
	public virtual string name { get { return objectName; } set { objectName = value; } }
	/// <summary>
	/// Only a GameObject is removed, and at once; a component passed here stays, whereas Unity
	/// destroys that component alone and defers any destruction to the end of the frame.
	/// </summary>
	public static void Destroy(Object o) {
		GameObject go = o as GameObject;
		if (go != null) Engine.Remove(go);
	}
	public static void DontDestroyOnLoad(Object o) {
		GameObject go = o as GameObject ?? (o as Component)?.gameObject;
		if (go != null) go.keepOnLoad = true;
	}
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		// The copy keeps the original's name, where Unity appends "(Clone)"; only a GameObject may
		// be passed here, while Unity also clones from a component.
		GameObject copy = ((GameObject)original).Clone(null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Engine.Add(copy);
		return copy;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public bool keepOnLoad;
	public readonly List<Component> components = new List<Component>();
	public Transform transform;

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
	}

	public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(new T()); }
	public Component AddComponent(Component c) {
		c.gameObject = this;
		components.Add(c);
		if (Engine.objects.Contains(this)) Engine.Awake(c);
		return c;
	}
	public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }

	// Calls the named method on every script of this object, as the engine's SendMessage does.
	public void SendMessage(string method, object value) { Engine.Send(this, method, value == null ? new object[0] : new[] { value }); }
	public void SendMessage(string method) { Engine.Send(this, method, new object[0]); }

	internal GameObject Clone(Transform parent) {
		GameObject copy = new GameObject(name);
		copy.tag = tag;
		copy.components.Clear();
		foreach (Component c in components) {
			Component cc = c.Copy();
			cc.gameObject = copy;
			copy.components.Add(cc);
			if (cc is Transform) copy.transform = (Transform)cc;
		}
		copy.transform.children = new List<Transform>();
		copy.transform.parent = parent;
		foreach (Transform child in transform.children) copy.transform.children.Add(child.gameObject.Clone(copy.transform).transform);
		return copy;
	}

	// A path "a/b" names a root object a and its child b.
	public static GameObject Find(string path) {
		string[] parts = path.Split('/');
		// The first part is looked up among root objects only; Unity's Find without a slash also
		// matches a child object of that name anywhere in the scene.
		GameObject found = Engine.objects.FirstOrDefault(o => o.name == parts[0] && o.transform.parent == null);
		for (int i = 1; found != null && i < parts.Length; i++) {
			Transform t = found.transform.Find(parts[i]);
			found = t == null ? null : t.gameObject;
		}
		return found;
	}
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.tag == tag).ToArray(); }
}

public class Component : Object {
	public GameObject gameObject;
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Animation animation { get { return gameObject.animation; } }
	public Camera camera { get { return gameObject.camera; } }
	public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	internal virtual Component Copy() { return (Component)MemberwiseClone(); }
}

public class Behaviour : Component {
	public bool enabled = true;
	internal bool started;
}

public class MonoBehaviour : Behaviour {
	public void StartCoroutine(IEnumerator routine) { Engine.coroutines.Add(routine); }
	public static void print(object message) { Debug.Log(message); }
}

public class Transform : Component, IEnumerable {
	private Vector3 pos;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	public Transform parent;
	public List<Transform> children = new List<Transform>();

	// Children move with their parent.
	public Vector3 position {
		get { return pos; }
		set { Vector3 d = value - pos; pos = value; foreach (Transform c in children) c.position = c.position + d; }
	}
	public void SetParent(Transform p) { parent = p; p.children.Add(this); }
	public Transform Find(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }
	public void LookAt(Vector3 target) {
		Vector3 d = target - pos;
		// Only the heading about the y axis is set, from the x and z offsets; Unity also tilts the
		// transform up or down toward a target at another height.
		rotation = Quaternion.Euler(0, (float)(Math.Atan2(d.x, d.z) / Mathf.Deg2Rad), 0);
	}
	/// <summary>
	/// Turns this transform alone: its children keep their positions and rotations, while in Unity
	/// they swing round with the parent.
	/// </summary>
	public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
	public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
}

public class Material { public Texture mainTexture; }

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
	internal override Component Copy() { Renderer r = (Renderer)base.Copy(); r.material = new Material { mainTexture = material.mainTexture }; return r; }
}

public class Camera : Behaviour {}

public class AnimationState { public float time; public float length = 1; public string name = string.Empty; }

// Plays named clips; the stand-in keeps which clip plays and nothing moves.
public class Animation : Behaviour, IEnumerable {
	public List<AnimationState> states = new List<AnimationState> { new AnimationState { name = "default" } };
	public string playing;
	public int plays;
	public void Play() { Play("default"); }
	public void Play(string clip) { playing = clip; plays++; }
	public void Stop() { playing = null; }
	public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public readonly List<string> played = new List<string>();
	public bool isPlaying;
	public void Play() { isPlaying = true; }
	public void Pause() { isPlaying = false; }
	public void PlayOneShot(AudioClip c) { if (c != null && !AudioListener.pause) played.Add(c.name); }
}

public static class AudioListener {
	public static float volume = 1;
	public static bool pause;
}

public class Texture : Object {
	public int width, height;
}
public class Texture2D : Texture {}
public class Font : Object {}
public class GUITexture : Behaviour {}

public class TextAsset : Object {
	public byte[] bytes;
	public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute { public RequireComponent(Type t) {} }

public static class Debug {
	public static bool quiet = System.Environment.GetEnvironmentVariable("GAME_LOG") == null;
	public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
}
}
