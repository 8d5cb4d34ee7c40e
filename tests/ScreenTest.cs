using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test opens its screen anew, with nothing saved, nothing paid and nobody signed in
public abstract class ScreenTest {
	protected ScreenTest() {
		Screen.width = 1280;
		Screen.height = 480;
		PlayerPrefs.DeleteAll();
		GoogleIAB.paidSkus.Clear();
		GSConfig.isSignG = false;
	}

	protected static string Output(Action act) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Restored in finally, so a failing act still leaves later tests printing to the real
		// console.
		try { act(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}

public class LayoutTests : ScreenTest {
	[Theory]
	[InlineData("Levelcomplete", new[] { "home", "retry", "nextlevel", "mgames", "fb" })]
	[InlineData("Store", new[] { "home", "lock1", "lock2", "lock3" })]
	public void AtAnotherScreenSizeAClickLandsOnItsButtonAndBesideEveryButtonDoesNothing(string scene, string[] buttons) {
		Screen.width = 1920;
		Screen.height = 1080;
		if (scene == "Store") Scenes.OpenStore();
		else Scenes.OpenLevelcomplete(3, 25, 4);
		Scenes.Play();
		float across = Screen.width / 1280f, up = Screen.height / 480f;
		foreach (string button in buttons) {
			Vector3 place = Scenes.objects[button].transform.position;
			// At 1920 x 1080 across is 1.5 and up 2.25: 105 design units are 157.5 pixels, past
			// the 150-wide art, so the click misses.
			Vector2 beside = new Vector2(place.x * Screen.width + 105 * across, place.y * Screen.height + 30 * up);
			Assert.Equal("", Output(() => Engine.Frame(0.1f, beside)));
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Vector3 home = Scenes.objects["home"].transform.position;
		// 95 and 55 units are 142.5 and 123.75 pixels, inside the 150 x 135 art.
		Engine.Frame(0.1f, new Vector2(home.x * Screen.width + 95 * across, home.y * Screen.height + 55 * up));
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
