// Stand-in for Google Play Games (sign-in and achievements): no Google service is reached.
// authenticationSucceededEvent is raised only by a caller's own signIn.
using System;
using UnityEngine;

public class GSConfig {
	public static bool isSignG;
	public static event Action<string> authenticationSucceededEvent;
	public static void signIn(string playerId) { authenticationSucceededEvent?.Invoke(playerId); }
	public static void checkAchievments() { Debug.Log("achievements checked"); }
}
