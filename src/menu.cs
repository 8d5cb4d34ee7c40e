using UnityEngine;

public class menu : MonoBehaviour {
	// the art is drawn for a 1280 x 480 screen
	public static Rect scaledRect(float x, float y, float width, float height) {
		// For example, on a 1920 x 1080 screen a 100 x 60 rect becomes 150 x 135.
		return new Rect(x * Screen.width / 1280, y * Screen.height / 480, width * Screen.width / 1280, height * Screen.height / 480);
	}
}
