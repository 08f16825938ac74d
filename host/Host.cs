// The example host: it does the engine's part of starting the game. It loads main_menu, runs the
// frame loop and reads typed input a line at a time from a file or standard input:
//   click X Y | drag X1 Y1 X2 Y2 | touch X Y SECONDS | tilt X Y | key escape | wait SECONDS | quit
// in GUI coordinates (origin top left) on a 960x540 screen. After each line it prints the loaded
// scene and what the GUI drew in the last frame, and the match scenes' goal banners shown meanwhile.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

public static class Host {
	// Frames run after each input so that scene changes and their fades settle.
	public const float settle = 1.5f;
	private static bool booted;
	private static int urlsShown;

	public static void Boot(string prefsPath) {
		PlayerPrefs.path = prefsPath;
		PlayerPrefs.Reload();
		Engine.quit = false;
		Engine.errors.Clear();
		if (!booted) {
			booted = true;
			// The game imports its match library by the name it had on the device.
			NativeLibrary.SetDllImportResolver(typeof(Globals).Assembly, (name, assembly, path) =>
				NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libmatch.so")));
			Scenes.Register();
			// The game's HTTP goes through the banner server's stand-in, as through a proxy; nothing
			// leaves the machine, and addresses on it are reached directly.
			HttpClient.DefaultProxy = new WebProxy(BannerServer.Start(), true);
		}
		Application.LoadLevel("main_menu");
		Frame();
		Wait(settle);
	}

	// The goal and result banners shown while a line ran, each once.
	private static readonly List<string> banners = new List<string>();

	private static void Frame() {
		Engine.Frame();
		// The match scenes' banner is a scene object, not GUI.
		GameObject banner = GameObject.Find("goal");
		if (banner == null || !banner.renderer.enabled) return;
		string shown = banner.renderer.material.mainTexture == null ? "goal" : banner.renderer.material.mainTexture.name;
		if (!banners.Contains(shown)) banners.Add(shown);
	}

	public static void Wait(float seconds) {
		for (float t = 0; t < seconds && !Engine.quit; t += Engine.step) Frame();
	}

	private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Runs one line of input; false once the game has quit.
	public static bool Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return !Engine.quit;
		switch (w[0]) {
			case "click":
				Input.Press(F(w[1]), F(w[2]));
				Frame();
				Input.Release(F(w[1]), F(w[2]));
				Frame();
				Wait(settle);
				break;
			case "drag":
				Input.Press(F(w[1]), F(w[2]));
				Frame();
				for (int i = 1; i <= 10; i++) {
					Input.Move(F(w[1]) + (F(w[3]) - F(w[1])) * i / 10, F(w[2]) + (F(w[4]) - F(w[2])) * i / 10);
					Frame();
				}
				Input.Release(F(w[3]), F(w[4]));
				Frame();
				Wait(settle);
				break;
			case "touch":
				Input.Press(F(w[1]), F(w[2]));
				Frame();
				Wait(F(w[3]));
				Input.Release(F(w[1]), F(w[2]));
				Frame();
				Wait(settle);
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(w[1]), F(w[2]), -1);
				Frame();
				break;
			case "key":
				Input.PressKey(KeyCode.Escape);
				Frame();
				Input.ReleaseKey(KeyCode.Escape);
				Frame();
				Wait(settle);
				break;
			case "wait":
				Wait(F(w[1]));
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Console.Error.WriteLine("unknown input: " + line);
				break;
		}
		return !Engine.quit;
	}

	public static string Screen() {
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (string item in GUI.drawn) sb.Append("  " + item + "\n");
		foreach (string shown in banners) sb.Append("  banner " + shown + "\n");
		banners.Clear();
		foreach (string url in Application.openedUrls.Skip(urlsShown)) sb.Append("opened " + url + "\n");
		urlsShown = Application.openedUrls.Count;
		if (Engine.quit) sb.Append("quit\n");
		return sb.ToString();
	}

	public static void Main(string[] args) {
		Boot(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt");
		Console.Write(Screen());
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			bool running = Run(line);
			Console.Write(Screen());
			if (!running) break;
		}
	}
}
