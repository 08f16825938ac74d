// Stand-in for the engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI). The
// device side behind it (tracker, ad banners, in-app billing) is not here: every call is recorded
// and answers the default value, so billing answers unpaid. Only a test's own call may put another
// answer in `answers`. The display metrics are those of the host's 960x540 screen on a plain
// 240 dpi phone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class AndroidJavaObject : IDisposable {
	public static readonly List<string> calls = new List<string>();
	public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
	public readonly string className;
	private static readonly Dictionary<string, object> displayMetrics = new Dictionary<string, object> {
		{ "density", 1.5f }, { "scaledDensity", 1.5f }, { "densityDpi", 240 }, { "xdpi", 240f }, { "ydpi", 240f },
		{ "widthPixels", 960 }, { "heightPixels", 540 } };

	public AndroidJavaObject(string className, params object[] args) { this.className = className; }

	public void Call(string method, params object[] args) { Call<object>(method, args); }
	public T Call<T>(string method, params object[] args) {
		calls.Add(className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).className : a)) + ")");
		return Answer<T>(method);
	}
	public T GetStatic<T>(string field) { return Answer<T>(field); }
	public T Get<T>(string field) { return Answer<T>(field); }
	private T Answer<T>(string name) {
		object a;
		if (answers.TryGetValue(name, out a)) return (T)a;
		if (className == "android.util.DisplayMetrics" && displayMetrics.TryGetValue(name, out a)) return (T)a;
		if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
		return default(T);
	}
	public void Dispose() {}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) : base(className) {}
}

public static class AndroidJNI {
	public static int AttachCurrentThread() { return 0; }
}
}
