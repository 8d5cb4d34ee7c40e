// Stand-in for the game's ad manager: no ad network is reached; it prints what was asked.
using UnityEngine;

public enum GameState { LEVEL_COMPLETE }

public class PromiseAdsManager {
	public static readonly PromiseAdsManager Instance = new PromiseAdsManager();
	public void ShowAd(GameState state) { Debug.Log("ad asked: " + state); }
	public void ShowMoreGamesNew() { Debug.Log("more games asked"); }
}
