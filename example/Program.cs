// Plays the Unity engine's part for the two screens: lays out the objects that the script looks up, with blank art,
// opens the screen, plays a little over two seconds of frames, shows what is on the screen, then clicks a button.
//   levelcomplete LEVEL SECONDS GOODS [BUTTON]   (home, retry, nextlevel, mgames, fb)
//   store [BUTTON]                               (home, lock1, lock2, lock3)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes {
	public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	// every piece of art is a blank 100 x 60 texture of the 1280 x 480 design screen, waiting off the screen
	static T Open<T>(string scene, params string[] names) where T : MonoBehaviour, new() {
		// LoadLevel clears the engine's objects and scripts, so art made before it would vanish.
		Application.LoadLevel(scene);
		objects.Clear();
		foreach (string name in names) {
			GameObject art = new GameObject(name);
			// Only the backgrounds start in place; an x of -1 puts art a full screen width to the
			// left, off the screen.
			art.transform.position = new Vector3(name.EndsWith("BG") ? 0 : -1, 0, 0);
			art.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 60);
			art.guiTexture.texture = new Texture2D();
			objects[name] = art;
		}
		// The script comes last because AddComponent runs its Awake and OnEnable at once, so the
		// art already exists when they run.
		return new GameObject(scene).AddComponent<T>();
	}

	// the level just played leaves these behind
	public static Levelcomplete OpenLevelcomplete(int level, float seconds, int goods) {
		JControlledCar.currentlevel = level;
		selectlevel.kkcurrentlevel = level;
		JControlledCar.timeseconds = seconds;
		selectlevel.goodscount = goods;
		Levelcomplete screen = Open<Levelcomplete>("Levelcomplete", "MainBG", "BG", "fbshare", "lcbox", "title", "nextlevel", "home", "mgames", "retry", "fb", "google", "medalbronze", "medalsilver", "medalgold");
		screen.GsignedIn = new Texture2D();
		return screen;
	}

	public static Store OpenStore() {
		return Open<Store>("Store", "MainBG", "BG", "storetitle", "home", "moregames", "trucks", "levels", "Noads", "lock1", "lock2", "lock3");
	}

	public static void Play() {
		for (int i = 0; i < 25; i++) Engine.Frame(0.1f);
	}

	public static void Click(string name) {
		Rect r = objects[name].guiTexture.GetScreenRect();
		Engine.Frame(0.1f, new Vector2(r.x + r.width / 2, r.y + r.height / 2));
	}

	public static IEnumerable<string> OnScreen() {
		return objects.Values.Where(o => o.activeInHierarchy && o.guiTexture.GetScreenRect().Overlaps()).Select(o => o.name);
	}

	static bool Overlaps(this Rect r) {
		// The test is strict: art ending exactly at the edge, e.g. x -100 with width 100, counts
		// as off the screen.
		return r.x < Screen.width && r.x + r.width > 0 && r.y < Screen.height && r.y + r.height > 0;
	}

	public static void Main(string[] args) {
		bool store = args[0] == "store";
		if (store) OpenStore();
		else OpenLevelcomplete(int.Parse(args[1]), float.Parse(args[2]), int.Parse(args[3]));
		Play();
		Console.WriteLine("on screen: " + string.Join(" ", OnScreen()));
		// With no button argument there is 1 argument for the store and 4 for the level screen.
		if (args.Length == (store ? 1 : 4)) return;
		string scene = Application.loadedLevelName;
		Console.WriteLine("click " + args.Last());
		Click(args.Last());
		if (Application.loadedLevelName != scene) Console.WriteLine("scene loaded: " + Application.loadedLevelName);
	}
}
