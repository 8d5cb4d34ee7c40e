/*
 * Static state for the chosen level, per-level tables read at level minus one, and a GUI scale
 * from the 1280 x 480 design.
 */
using UnityEngine;

public class selectlevel : MonoBehaviour {
	public static int goodscount;
	public static int kkmaxtime;
	public static int kkcurrentlevel;
	public static string kklevelname;
	// goods loaded and seconds given, levels 1 to 15
	public static int[] maxgoods = { 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 10 };
	public static int[] kkmaxtimearr = { 90, 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200, 210, 220, 240 };
	public static void setGUIScale() {
		// At 1920 x 1080 this gives 1.5 across and 2.25 up.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 1280f, Screen.height / 480f, 1));
	}
}
