/*
 * Builds and runs the level-complete screen: it rates the finish time into a medal and score,
 * saves the running total and the highest unlocked level, and slides the screen's buttons into
 * place. Start does the scoring and saving first, then finds each GUITexture by object name, sizes
 * it and starts a staggered iTween move toward its target. Each frame, Update swaps the sign-in
 * icon and passes taps to MovementControl, which reloads, advances or leaves the level. OnGUI
 * shows the score breakdown once a two-second coroutine sets dispscore, and OnEnable/OnDisable
 * pair the sign-in event handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class Levelcomplete : MonoBehaviour {
			private GUITexture main_bg;
					private GUITexture fbShareButton;
					private GUITexture fbSideLines;
					private GUITexture background;
			private GUITexture rateUs;
			private GUITexture lboard;
			private GUITexture google;
			private GUITexture achiev;
			private GUITexture home;
			private GUITexture retry;
			private GUITexture lcbox;
			private GUITexture next;
			private GUITexture title;
			private GUITexture mgames;
			private GUITexture fb;
			private GUITexture bronze;
			private GUITexture silver;
			private GUITexture gold;
			private GUITexture notSignedIn;
			public Texture2D GsignedIn;
			private int nextlevel;
			/// <summary>
			/// Viewport targets for the tween moves in Start, with x and y as fractions of the
			/// screen.
			/// </summary>
			private Vector3 _backgroundpos=new Vector3(-0.03f , 0,0);
			private Vector3 _titlePos=new  Vector3(0.27f,0.78f,1);
			private Vector3 _lvlconboxpos=new Vector3(0.01f,0.079f,1);
			private Vector3 _shareonfbPos=new Vector3(0.27f,0.12f,1);
			private Vector3 _fbSideLinePos=new Vector3(0.193f,0.14f,1);
			private Vector3 _nextpos=new Vector3(0.4f , 0.275f,1);
			private Vector3 _retrypos=new Vector3(0.51f , 0.12f,1);
			private Vector3 _mgamespos=new Vector3(0.75f , 0.12f,1);
			private Vector3 _homepos=new Vector3(0.03f , 0.12f,1);
			private Vector3 _fbpos=new Vector3(0.27f , 0.12f,1);
			private Vector3 _lvlcomplBoardpos=new Vector3(0.195f,0.235f,0);
			private Vector3 _lvltxtpos=new Vector3(0.06f,0.68f,1);
			private Vector3 _lboardpos=new Vector3(0.79f,0.07f,1);
			private Vector3 _googlepos=new Vector3(0.03f , 0.25f,2);
			private Vector3 _achpos=new Vector3(0.66f , 0.07f,1);
			private Vector3 _ratepos=new Vector3(0.2f , 0.5f,1);
			private Vector3 _bronzepos=new Vector3(0.6f , 0.48f,1);
			private Vector3 _silverpos=new Vector3(0.6f , 0.48f,1);
			private Vector3 _goldpos=new Vector3(0.6f , 0.48f,1);
			/// <summary>
			/// Set by showRating; its if/else chain sets at most one of these three, and Start
			/// moves only that medal on screen.
			/// </summary>
			private bool	draw2Stars=false;
			private bool	draw3Stars=false;
			private bool	draw1Stars=false;
			float _totalSecs;
		public	int p;
		public	int q;
		public	int r;
		public	int s;
		public	int t;
		public	int u;
		public	int v;
		public	int w; 
		public	int x; 
		public int y;
		/// <summary>
		/// Static, so when no branch of showRating sets it, it keeps the value from the previous
		/// completed level.
		/// </summary>
		public static int levelscore=0;
		public	int z;
		int Score;
		public	int c;
		public	int d;
		public	int e;
		public	int f;
		public	int g;
		public	int h;
		public	int a;
		public	int b;
		public static bool  levelcomplete=false;
		private	int goodsscore=0;
		private	int timebonus=0;
		public static int unlocklevel=0;
		public static int maxunlocked=0;
		private bool scoreDelay=false;
		private bool dispscore=false;
		public string medalname="";
		public Font scoreFont;
		GUIStyle textStyle = new GUIStyle();
		private bool rateUsclicked;
		private bool mgamesclicked=false;
		void Awake(){
			// Awake runs before Start, so the ad request goes out before any scoring or layout
			// happens.
			PromiseAdsManager.Instance.ShowAd(GameState.LEVEL_COMPLETE);
		}
		void Start () {
			fbShareButton=GameObject.Find("fbshare").guiTexture;
			fbShareButton.pixelInset = menu.scaledRect(0,0,fbShareButton.gameObject.guiTexture.pixelInset.width,fbShareButton.gameObject.guiTexture.pixelInset.height);

			// nextlevel starts as the level just played; unlocklevel is one above it, e.g.
			// finishing level 3 gives 4.
			levelcomplete = true;
			nextlevel = JControlledCar.currentlevel;
			unlocklevel = nextlevel;
			unlocklevel++;
			// showRating must come first, because the score saved on the next line adds the
			// levelscore, timebonus and goodsscore it sets.
			showRating ();
			PlayerPrefs.SetInt (gameEnum.Score, PlayerPrefs.GetInt (gameEnum.Score) + levelscore + timebonus + goodsscore);
			// The saved unlock count only rises: if level 6 is already unlocked, replaying level 3
			// writes nothing.
			if (unlocklevel > PlayerPrefs.GetInt (gameEnum.LevelsUnlocked)) {
				PlayerPrefs.SetInt (gameEnum.LevelsUnlocked, unlocklevel);
			}
					main_bg=GameObject.Find("MainBG").guiTexture;
					// The main background fills the whole screen in pixels, while the other
					// textures are scaled through menu.scaledRect.
					main_bg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
					background = GameObject.Find ("BG").guiTexture;
					background.pixelInset = menu.scaledRect (0, 0, background.gameObject.guiTexture.pixelInset.width, background.gameObject.guiTexture.pixelInset.height);
					lcbox = GameObject.Find ("lcbox").guiTexture;
					lcbox.pixelInset = menu.scaledRect (0, 0, lcbox.gameObject.guiTexture.pixelInset.width, lcbox.gameObject.guiTexture.pixelInset.height);
					title = GameObject.Find ("title").guiTexture;
					title.pixelInset = menu.scaledRect (0, 0, title.gameObject.guiTexture.pixelInset.width, title.gameObject.guiTexture.pixelInset.height);
					next=GameObject.Find("nextlevel").guiTexture;
					next.pixelInset = menu.scaledRect(0,0,next.gameObject.guiTexture.pixelInset.width,next.gameObject.guiTexture.pixelInset.height);
					home = GameObject.Find ("home").guiTexture;
					home.pixelInset = menu.scaledRect (0, 0, home.gameObject.guiTexture.pixelInset.width, home.gameObject.guiTexture.pixelInset.height);
					mgames = GameObject.Find ("mgames").guiTexture;
					mgames.pixelInset = menu.scaledRect (0, 0, mgames.gameObject.guiTexture.pixelInset.width, mgames.gameObject.guiTexture.pixelInset.height);
					retry = GameObject.Find ("retry").guiTexture;
					retry.pixelInset = menu.scaledRect (0, 0, retry.gameObject.guiTexture.pixelInset.width, retry.gameObject.guiTexture.pixelInset.height);
					fb = GameObject.Find ("fb").guiTexture;
					fb.pixelInset = menu.scaledRect (0, 0, fb.gameObject.guiTexture.pixelInset.width, fb.gameObject.guiTexture.pixelInset.height);
					google=GameObject.Find("google").guiTexture;
					// buttoncalculations takes a 1280x480 reference size and leaves its results in
					// guiControl.ydashval and guiControl.zval, which the next line reads, so each
					// call must stay right before its own pixelInset assignment.
					guiControl.buttoncalculations(google.gameObject.guiTexture.pixelInset.width,google.gameObject.guiTexture.pixelInset.height,1280,480);
					google.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
					bronze=GameObject.Find("medalbronze").guiTexture;
					guiControl.buttoncalculations(bronze.gameObject.guiTexture.pixelInset.width,bronze.gameObject.guiTexture.pixelInset.height,1280,480);
					bronze.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
					silver=GameObject.Find("medalsilver").guiTexture;
					guiControl.buttoncalculations(silver.gameObject.guiTexture.pixelInset.width,silver.gameObject.guiTexture.pixelInset.height,1280,480);
					silver.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
					gold=GameObject.Find("medalgold").guiTexture;
					guiControl.buttoncalculations(gold.gameObject.guiTexture.pixelInset.width,gold.gameObject.guiTexture.pixelInset.height,1280,480);
					gold.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
					// The delays stagger the entrance: lcbox at 0.3 s, next at 0.5 s, home at 0.8
					// s, google at 1 s, fb and the share button at 1.2 s, retry at 1.5 s and
					// mgames at 1.8 s.
					iTween.MoveTo(title.gameObject,	iTween.Hash("x", _titlePos.x,"y", _titlePos.y,"z",_titlePos.z, "time", 1, "delay", 0));
					iTween.MoveTo(home.gameObject,	iTween.Hash("z",_homepos.z, "x", _homepos.x,"y", _homepos.y, "time", 0.75f, "delay", 0.8f,"easetype","easeOutQuint"));
					iTween.MoveTo(retry.gameObject,	iTween.Hash("z",_retrypos.z, "x", _retrypos.x,"y", _retrypos.y, "time", 0.75f, "delay", 1.5f,"easetype","easeOutQuint"));
					iTween.MoveTo(mgames.gameObject,	iTween.Hash("z",_mgamespos.z, "x", _mgamespos.x,"y", _mgamespos.y, "time", 1, "delay", 1.8f,"easetype","easeOutQuint"));
					iTween.MoveTo(next.gameObject,	iTween.Hash("z",_nextpos.z, "x", _nextpos.x,"y", _nextpos.y, "time", 1, "delay", 0.5f,"easetype","easeOutQuint"));
					iTween.MoveTo(fb.gameObject,	iTween.Hash( "x", _fbpos.x,"y", _fbpos.y, "time", 0.5f, "delay",1.2f,"easetype","easeOutQuint"));
					iTween.MoveTo(lcbox.gameObject,	iTween.Hash("z",_lvlcomplBoardpos.z, "x", _lvlcomplBoardpos.x,"y", _lvlcomplBoardpos.y, "time", 0.5f, "delay", 0.3f,"easetype","easeOutQuint"));
					iTween.MoveTo(google.gameObject,	iTween.Hash("x", _googlepos.x,"y", _googlepos.y, "time", 0.5f, "delay",1f,"easetype","easeOutQuint"));
					iTween.MoveTo(fbShareButton.gameObject, iTween.Hash("z",_shareonfbPos.z, "x",_shareonfbPos.x,"y",_shareonfbPos.y,"time",0.5f,"delay",1.2f,"easetype","easeOutQuint"));
					// The branch order matches showRating, so whichever single flag it set picks
					// the medal that slides in after one second.
					if(draw1Stars){
						iTween.MoveTo(bronze.gameObject,	iTween.Hash( "x", _bronzepos.x,"y", _bronzepos.y, "time", 0.5f, "delay",1,"easetype","easeOutQuint"));
					}
					else if(draw2Stars){
						iTween.MoveTo(silver.gameObject,	iTween.Hash( "x", _silverpos.x,"y", _silverpos.y, "time", 0.5f, "delay",1,"easetype","easeOutQuint"));
					}
					else if(draw3Stars){
						iTween.MoveTo(gold.gameObject,	iTween.Hash( "x", _goldpos.x,"y", _goldpos.y, "time", 0.5f, "delay",1,"easetype","easeOutQuint"));
					}
					GSConfig.checkAchievments();
					StartCoroutine("levelcompleteadd");
	}
	void callingadd()
	{
	}
	/// <summary>
	/// Only waits two seconds and then ends; nothing follows the wait.
	/// </summary>
	IEnumerator  levelcompleteadd() {
					yield return new WaitForSeconds(2.0f);
			  }
			/// <summary>
			/// Called every frame from Update, so the sign-in texture also appears when the flag
			/// was set before this screen loaded.
			/// </summary>
			void checklogin(){
				if(GSConfig.isSignG==true){
					google.guiTexture.texture=GsignedIn;
				}
			}
			void OnEnable() {
				// The handler is removed in OnDisable, so the static event does not keep calling
				// this component after the scene unloads.
				GSConfig.authenticationSucceededEvent += authenticationSucceededEvent;
			}
			void OnDisable() {
				GSConfig.authenticationSucceededEvent -= authenticationSucceededEvent;
			}
			void Update(){
				checklogin();
				// Input.mousePosition is in screen pixels, the same space that GetScreenRect uses
				// in MovementControl.
				if (Input.GetMouseButtonDown(0))
					MovementControl(Input.mousePosition);
						float fadeTime = 2.0f;
						fadeTime-=Time.time;
						if(fadeTime<=0)
						{
							scoreDelay=true;
							fadeTime=2;
						}
			}
			void showRating(){
				// Math.Abs folds a negative timer value into the same ranges, e.g. -45 is rated as
				// 45 seconds.
				_totalSecs=Math.Abs(JControlledCar.timeseconds);
				print("min 1 obj there=="+selectlevel.goodscount+"=bonus X 100=");
				// Each remaining good is worth 100 points, so 3 goods give 300.
				goodsscore =selectlevel.goodscount*100;
				// Worked example: 45 seconds gives Silver with 200 level score and 200 time bonus,
				// and with 3 goods Start adds 700 to the saved total; exactly 30 or 120 seconds
				// matches no branch, and no medal flag is set.
				if(_totalSecs>30.0f&&_totalSecs<120.0f){
					draw2Stars=true;
					levelscore = 200;
					timebonus=200;
					medalname = "Silver";
				}
				else if(_totalSecs>120.0){
					draw1Stars = true;
					medalname = "Bronze";
					levelscore = 100;
					timebonus=100;
				} else if (_totalSecs < 30.0f) {
					print("GREAT.....SHOW 5 STARS");
						draw3Stars=true;
						medalname = "Gold";
						levelscore = 500;
						timebonus=500;
					}
				}
		IEnumerator  delayforscoredisplay() {
					yield return new WaitForSeconds(2.0f);
					dispscore=true;
			  }
		/// <summary>
		/// OnGUI can run several times per frame, and each call starts another
		/// delayforscoredisplay; the first one to finish sets dispscore.
		/// </summary>
		void OnGUI() {
				selectlevel.setGUIScale();
				textStyle.fontSize =40;
				textStyle.fontStyle = FontStyle.Bold;
				textStyle.normal.textColor = Color.white;   
				textStyle.font = scoreFont;
				StartCoroutine("delayforscoredisplay");
				if(dispscore){
					textStyle.fontSize =40;
					// The label rectangles use fixed pixel coordinates in the space left by
					// selectlevel.setGUIScale.
					GUI.Label(new Rect(430,220, 200,100), "Level Score     :",textStyle);
					GUI.Label(new Rect(430,270, 200,100), "Time Bonus    :",textStyle);
					GUI.Label(new Rect(430,320, 200,100), "Goods Bonus :",textStyle);
					GUI.Label(new Rect(430,380, 200,100), "Total Score      :",textStyle);
					textStyle.fontSize = 40;
					GUI.Label(new Rect(630,220, 200,100), "                  "+levelscore.ToString(),textStyle);
					GUI.Label(new Rect(630,270, 200,100), "                  "+timebonus.ToString(),textStyle);
					GUI.Label(new Rect(630,320, 200,100), "                  "+goodsscore.ToString(),textStyle);
					// The total comes from PlayerPrefs, which Start already updated, so it
					// includes this level's points.
					GUI.Label(new Rect(630,380, 200,100), "                  "+PlayerPrefs.GetInt(gameEnum.Score).ToString(),textStyle);
					textStyle.fontSize = Screen.width/30;
				}
			}
		/// <summary>
		/// Applies the signed-in texture at once and sets the shared flag that checklogin reads on
		/// later frames.
		/// </summary>
		void authenticationSucceededEvent(string param) {
				Debug.Log("authenticationSucceededEvent: " + param);
				google.guiTexture.texture = GsignedIn;
				GSConfig.isSignG=true;
			}
			void MovementControl(Vector2 position)
			{
				// The checks are separate ifs, not else-ifs, and Application.LoadLevel does not
				// return early, so the rest of the method still runs for the same tap.
				if (home.GetScreenRect().Contains(position))
				{
					Application.LoadLevel("menu");
				}
				if (retry.GetScreenRect().Contains(position))
				{
					// Retry resets the goods count and time limit from arrays indexed by level
					// minus one, e.g. level 3 reads index 2, before the Loading scene loads the
					// level again.
					selectlevel.goodscount=selectlevel.maxgoods[selectlevel.kkcurrentlevel-1];
					selectlevel.kkmaxtime=selectlevel.kkmaxtimearr[selectlevel.kkcurrentlevel-1];
					Loading.levelName = "LEVEL" + JControlledCar.currentlevel;
					Application.LoadLevel("Loading");
				}
				if (next.GetScreenRect().Contains(position))
				{
					// nextlevel is incremented before indexing, so finishing level 3 reads index 3
					// of maxgoods and kkmaxtimearr, the entries for level 4.
					nextlevel++;
					print (JControlledCar.currentlevel+"::===LEVELCOMPLETE"+nextlevel);
					selectlevel.goodscount=selectlevel.maxgoods[nextlevel-1];
					selectlevel.kkmaxtime=selectlevel.kkmaxtimearr[nextlevel-1];
					Loading.levelName = "LEVEL" + nextlevel;
					// The new level number and scene name are stored in selectlevel so
					// TruckSelection can pick them up after the scene change.
					selectlevel.kkcurrentlevel=nextlevel;
					selectlevel.kklevelname=Loading.levelName;
					Application.LoadLevel("TruckSelection");
				}
				if (mgames.GetScreenRect().Contains(position))
				{
					PromiseAdsManager.Instance.ShowMoreGamesNew();
				}
				if (fb.GetScreenRect().Contains(position))
				{
					IntegerMoreGames.Share();
				}
			}
			
			}
