using UnityEngine;

public class guiControl : MonoBehaviour {
	// Screen.width / ydashval and Screen.width / zval are the art's width and height scaled from the design screen
	public static float ydashval;
	public static float zval;
	public static void buttoncalculations(float width, float height, float designWidth, float designHeight) {
		// For example, 100 x 60 art with a 1280 x 480 design on a 1920 x 1080 screen is drawn 150
		// x 135.
		ydashval = designWidth / width;
		zval = Screen.width * designHeight / (height * Screen.height);
	}
}
