using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelcompleteTests : ScreenTest {
	[Fact]
	public void OpeningAsksForTheLevelCompleteAd() {
		// Output wraps only the opening, so the ad must be asked during Awake or OnEnable, before
		// any frame.
		Assert.Contains("ad asked: LEVEL_COMPLETE", Output(() => Scenes.OpenLevelcomplete(3, 25, 4)));
	}

	[Theory]
	[InlineData(25, "medalgold", 500)]
	[InlineData(60, "medalsilver", 200)]
	[InlineData(150, "medalbronze", 100)]
	public void EachTimeBandEarnsItsMedalAndScoreOnTopOfTheSavedTotal(float seconds, string medal, int points) {
		Screen.width = 1920;
		Screen.height = 1080;
		PlayerPrefs.SetInt(gameEnum.Score, 1000);
		Scenes.OpenLevelcomplete(3, seconds, 2);
		Scenes.Play();
		Assert.Equal(new[] { medal }, Scenes.OnScreen().Where(name => name.StartsWith("medal")));
		Rect art = Scenes.objects[medal].guiTexture.GetScreenRect();
		// Art 100 x 60 on the 1280 x 480 design becomes 100 * 1920 / 1280 = 150 by 60 * 1080 / 480
		// = 135.
		Assert.Equal((150f, 135f), (art.width, art.height));
		// For gold this is 1000 + 500 + 500 + 200 = 2200.
		Assert.Equal(1000 + points + points + 200, PlayerPrefs.GetInt(gameEnum.Score));
	}

	[Fact]
	public void TheNextLevelIsUnlockedAndNeverLowered() {
		Scenes.OpenLevelcomplete(3, 25, 4);
		Scenes.Play();
		Assert.Equal(4, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Scenes.OpenLevelcomplete(1, 25, 4);
		Scenes.Play();
		Assert.Equal(4, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
	}

	[Fact]
	public void TheScoreBoardShowsAfterTwoSecondsScaledToTheScreen() {
		Screen.width = 640;
		Screen.height = 960;
		Scenes.OpenLevelcomplete(3, 25, 4);
		// The board must be absent through 1.9 seconds after the first frame, and present once 0.2
		// more takes it past two.
		Assert.DoesNotContain("Score", Output(() => { Engine.Frame(0); Engine.Frame(1.9f); }));
		string board = Regex.Replace(Output(() => Engine.Frame(0.2f)), @"\s+", " ");
		Assert.Contains("Level Score : Time Bonus : Goods Bonus : Total Score : 500 500 400 1400", board);
		// 640 / 1280 = 0.5 across and 960 / 480 = 2 up.
		Assert.Equal(0.5f, GUI.matrix.m00);
		Assert.Equal(2f, GUI.matrix.m11);
	}

	[Theory]
	[InlineData("retry", 3, "Loading")]
	[InlineData("nextlevel", 4, "TruckSelection")]
	public void RetryAndNextTakeTheirOwnLevel(string button, int level, string scene) {
		Scenes.OpenLevelcomplete(3, 25, 0);
		// Set before the first frame as the level just played; retry must keep LEVEL3 and
		// nextlevel must give LEVEL4.
		selectlevel.kklevelname = "LEVEL3";
		Scenes.Play();
		Scenes.Click(button);
		Assert.Equal(selectlevel.maxgoods[level - 1], selectlevel.goodscount);
		Assert.Equal(selectlevel.kkmaxtimearr[level - 1], selectlevel.kkmaxtime);
		Assert.Equal(level, selectlevel.kkcurrentlevel);
		Assert.Equal("LEVEL" + level, Loading.levelName);
		Assert.Equal("LEVEL" + level, selectlevel.kklevelname);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Theory]
	[InlineData("mgames", "more games asked")]
	[InlineData("fb", "facebook share asked")]
	public void MoreGamesAndFacebookReachTheirServices(string button, string asked) {
		Scenes.OpenLevelcomplete(3, 25, 4);
		Scenes.Play();
		Assert.Equal(asked, Output(() => Scenes.Click(button)).Trim());
		Assert.Equal("Levelcomplete", Application.loadedLevelName);
	}

	[Fact]
	public void TheGoogleButtonShowsSignedInOnceASignInIsReported() {
		Levelcomplete screen = Scenes.OpenLevelcomplete(3, 25, 4);
		Scenes.Play();
		GUITexture google = Scenes.objects["google"].guiTexture;
		Assert.NotSame(screen.GsignedIn, google.texture);
		GSConfig.signIn("player");
		Assert.Same(screen.GsignedIn, google.texture);
		Assert.True(GSConfig.isSignG);
		// isSignG stays true across the reopening, so the new screen must show signed in without
		// another event.
		screen = Scenes.OpenLevelcomplete(4, 25, 4);
		Scenes.Play();
		Assert.Same(screen.GsignedIn, Scenes.objects["google"].guiTexture.texture);
	}

	[Fact]
	public void CompletingALevelChecksAchievements() {
		Scenes.OpenLevelcomplete(3, 25, 4);
		// Output wraps only this first frame, which runs Start, so the check must happen there
		// rather than while opening.
		Assert.Contains("achievements checked", Output(() => Engine.Frame(0)));
	}
}
