// Stand-in for the Facebook sharing plugin: no network is reached; it prints the request.
using UnityEngine;

public class IntegerMoreGames {
	public static void Share() { Debug.Log("facebook share asked"); }
}
