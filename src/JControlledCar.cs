/*
 * Static level number and seconds that Scenes sets before the level-complete screen opens.
 */
using UnityEngine;

public class JControlledCar : MonoBehaviour {
	public static int currentlevel;
	public static float timeseconds;
}
