/*
 * Drives the store screen. Start finds the scene's GUITextures, resizes them, hides the lock
 * overlays for products already owned and animates the screen in with iTween. Update passes each
 * left click or tap to MovementControl, which either returns to the menu scene or starts a
 * GoogleIAB purchase for the tapped lock. The purchase and inventory callbacks are subscribed only
 * while the component is enabled. They write unlock flags to PlayerPrefs and then call checkLocks,
 * so PlayerPrefs is the shared state that decides which locks stay visible.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class Store : MonoBehaviour {
	
	GUITexture main_bg;
	GUITexture background;
	GUITexture home;
	GUITexture moregames;
	GUITexture storetitle;
	GUITexture next;
	GUITexture noads;
	GUITexture trucks;
	GUITexture levels;
	/// <summary>
	/// Lock overlays. purchaseSucceededEvent pairs lockTex1 with the no-ads product, lockTex2 with
	/// all trucks, and lockTex3 with all trucks and levels. A lock that has been deactivated no
	/// longer accepts taps, because MovementControl checks activeInHierarchy.
	/// </summary>
	GUITexture lockTex1;
	GUITexture lockTex2;
	GUITexture lockTex3;
	
	/// <summary>
	/// GUITexture transform positions are viewport units, where 0 to 1 spans the screen, and z only
	/// orders drawing. The title starts at x = -1.5, off the left edge, and Start slides it to
	/// _titlePos.
	/// </summary>
	private Vector3 _inittitlepos = new Vector3(-1.5f, 0.78f, 0);	
	private Vector3 _titlePos = new Vector3(0.41f, 0.78f, 1);
	private Vector3 _homepos = new Vector3(0.09f, 0.12f, 1);
	private Vector3 _MGpos = new Vector3(0.68f, 0.12f, 1);
	private Vector3 _nextpos = new Vector3(0.44f, 0.075f, 1);
	private Vector3 _noadspos = new Vector3(0.10f, 0.36f, 1.2f);
	private Vector3 _truckspos = new Vector3(0.41f, 0.36f, 1);
	private Vector3 _levelspos = new Vector3(0.72f, 0.36f, 1);
	private Vector3 _lock1pos = new Vector3(0.445f, 0.26f, 1.3f);
	private Vector3 _lock2pos = new Vector3(0.14f, 0.26f, 1.3f);
	private Vector3 _lock3pos = new Vector3(0.76f, 0.26f, 1.3f);
	
	
	int nextlevel;
	bool mgamesclicked=false;
	private void Start () {
		const string key = @"YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		const string sku1 = "com.norvatec.roaddriver3duphill.noads";
        const string sku2 = "com.norvatec.roaddriver3duphill.unlockalltrucks";
        const string sku3 = "com.norvatec.roaddriver3duphill.unlockalltrucksandlevels";

        string[] allSkus = new string[] { sku1, sku2, sku3 };
		
		// The backdrop is sized in raw pixels to the current screen. Every other texture goes
		// through menu.scaledRect with its authored inset width and height.
		main_bg = GameObject.Find ("MainBG").guiTexture;
		main_bg.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		
		storetitle= GameObject.Find("storetitle").guiTexture;
		this.storetitle.transform.position =this._inittitlepos;
		this.storetitle.pixelInset = menu.scaledRect (0, 0, storetitle.gameObject.guiTexture.pixelInset.width,storetitle.gameObject.guiTexture.pixelInset.height);
		
		background = GameObject.Find("BG").guiTexture;
		background.guiTexture.pixelInset = menu.scaledRect (0, 0, background.gameObject.guiTexture.pixelInset.width, background.gameObject.guiTexture.pixelInset.height);
		
		home = GameObject.Find("home").guiTexture;
		home.pixelInset = menu.scaledRect (0, 0, home.gameObject.guiTexture.pixelInset.width, home.gameObject.guiTexture.pixelInset.height);
		
		moregames = GameObject.Find("moregames").guiTexture;
		moregames.pixelInset = menu.scaledRect (0, 0, moregames.gameObject.guiTexture.pixelInset.width, moregames.gameObject.guiTexture.pixelInset.height);	
		
		trucks = GameObject.Find("trucks").guiTexture;
		trucks.pixelInset = menu.scaledRect (0, 0, trucks.gameObject.guiTexture.pixelInset.width, trucks.gameObject.guiTexture.pixelInset.height);
		
	    this.levels = GameObject.Find("levels").guiTexture;
		this.levels.pixelInset = menu.scaledRect (0, 0, levels.gameObject.guiTexture.pixelInset.width,levels.gameObject.guiTexture.pixelInset.height);
		
		noads = GameObject.Find("Noads").guiTexture;
		noads.guiTexture.pixelInset = menu.scaledRect (0, 0, noads.gameObject.guiTexture.pixelInset.width, noads.gameObject.guiTexture.pixelInset.height);
		
		lockTex1= GameObject.Find("lock1").guiTexture;
		lockTex1.pixelInset = menu.scaledRect (0, 0, lockTex1.gameObject.guiTexture.pixelInset.width, lockTex1.gameObject.guiTexture.pixelInset.height);
		
		lockTex2= GameObject.Find("lock2").guiTexture;
		lockTex2.pixelInset = menu.scaledRect (0, 0, lockTex2.gameObject.guiTexture.pixelInset.width, lockTex2.gameObject.guiTexture.pixelInset.height);
		
		lockTex3= GameObject.Find("lock3").guiTexture;
		lockTex3.pixelInset = menu.scaledRect (0, 0, lockTex3.gameObject.guiTexture.pixelInset.width, lockTex3.gameObject.guiTexture.pixelInset.height);
		// Runs before the tweens are queued, so locks for owned products are already deactivated
		// when the screen animates in.
		this.checkLocks();
		
		
		// Timeline: the backdrop fade and the title slide run from 0 to 0.5 s, the three product
		// tiles from 0.5 to 1.25 s, the locks from 1.0 to 1.75 s, and the home and more-games
		// buttons from 1.5 to 2.0 s.
		iTween.FadeTo(background.gameObject,iTween.Hash("alpha", 1.0f ,"time", 0.5f, "delay", 0.0f, "easetype", "easeincubic"));
		iTween.MoveTo(storetitle.gameObject,iTween.Hash("x",_titlePos.x,"y",_titlePos.y,"z",_titlePos.z,"time", 0.5f, "delay", 0.0f,"easetype", "easeOutQuint"));
		iTween.MoveTo(home.gameObject,iTween.Hash("x",_homepos.x,"y",_homepos.y,"z",_homepos.z,"time", 0.5f, "delay", 1.5f,"easetype", "easeOutQuint"));
		iTween.MoveTo(moregames.gameObject,iTween.Hash("x",_MGpos.x,"y",_MGpos.y,"z",_MGpos.z,"time", 0.5f, "delay", 1.5f,"easetype", "easeOutQuint"));
		iTween.MoveTo(trucks.gameObject,iTween.Hash("x",_truckspos.x,"y",_truckspos.y,"z",_truckspos.z,"time", 0.75f, "delay", 0.5f,"easetype", "easeOutQuint"));
		iTween.MoveTo(levels.gameObject,iTween.Hash("x",_levelspos.x,"y",_levelspos.y,"z",_levelspos.z,"time", 0.75f, "delay", 0.5f,"easetype", "easeOutQuint"));
		iTween.MoveTo(noads.gameObject,iTween.Hash("x",_noadspos.x,"y",_noadspos.y,"z",_noadspos.z,"time", 0.75f, "delay", 0.5f,"easetype", "easeOutQuint"));
		iTween.MoveTo(lockTex1.gameObject,iTween.Hash("x",_lock1pos.x,"y",_lock1pos.y,"z",_lock1pos.z,"time", 0.75f, "delay", 1.0f,"easetype", "easeOutQuint"));
		iTween.MoveTo(lockTex2.gameObject,iTween.Hash("x",_lock2pos.x,"y",_lock2pos.y,"z",_lock2pos.z,"time", 0.75f, "delay", 1.0f,"easetype", "easeOutQuint"));
		iTween.MoveTo(lockTex3.gameObject,iTween.Hash("x",_lock3pos.x,"y",_lock3pos.y,"z",_lock3pos.z,"time", 0.75f, "delay", 1.0f,"easetype", "easeOutQuint"));
		
	}
	
	
	
	/// <summary>
	/// Only the frame in which button 0 goes down is handled, so one press makes one
	/// MovementControl call.
	/// </summary>
	private void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			MovementControl(Input.mousePosition);
		}	
	}
	/// <summary>
	/// The GoogleIAB events are static. Removing the handlers again in OnDisable stops them from
	/// calling into this object once it is disabled or its scene is unloaded by
	/// Application.LoadLevel.
	/// </summary>
	private void OnEnable ()
	{
		GoogleIAB.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIAB.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIAB.queryInventoryFailedEvent += queryInventoryFailedEvent;
	}
	private void OnDisable ()
	{
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIAB.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIAB.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}
	
	
	
	/// <summary>
	/// The tests are separate ifs, so a point inside several rects runs every matching branch.
	/// Indices 0, 1 and 2 of IntegerInApps.Instance.allSkus go with lockTex1, lockTex2 and
	/// lockTex3. The unlocks in purchaseSucceededEvent only land on the tapped lock if that array
	/// holds no ads, trucks, then trucks and levels, in that order.
	/// </summary>
	void MovementControl (Vector2 position)
	{
		if(home.GetScreenRect().Contains(position))
		{
           Application.LoadLevel("menu");
		}
		if(lockTex1.GetScreenRect().Contains(position) && lockTex1.gameObject.activeInHierarchy)
		{
           GoogleIAB.purchaseProduct(IntegerInApps.Instance.allSkus[0]);
		}
		if(lockTex2.GetScreenRect().Contains(position) && lockTex2.gameObject.activeInHierarchy)
		{
           GoogleIAB.purchaseProduct(IntegerInApps.Instance.allSkus[1]);
		}
		if(lockTex3.GetScreenRect().Contains(position) && lockTex3.gameObject.activeInHierarchy)
		{
           GoogleIAB.purchaseProduct(IntegerInApps.Instance.allSkus[2]);
		}
	}
	
	
	/// <summary>
	/// Reads only PlayerPrefs and only ever deactivates locks; it never shows one again. A missing
	/// string key reads as empty and a missing int key as 0, so a fresh install keeps all three
	/// locks. The if(lockTexN) tests use Unity's object check to skip textures that are unassigned
	/// or destroyed.
	/// </summary>
	void checkLocks()
   {
		//off ads
	  if(PlayerPrefs.GetString(gameEnum.NoAds)=="true")
	  {
		if(lockTex1)    lockTex1.gameObject.SetActive(false);
	  }
	  //trucks
	  if(PlayerPrefs.GetString(gameEnum.Truck2UnLocked)=="true" && PlayerPrefs.GetString(gameEnum.Truck3UnLocked)=="true" 
										&& PlayerPrefs.GetString(gameEnum.Truck4UnLocked)=="true" && PlayerPrefs.GetString(gameEnum.Truck5UnLocked)=="true"
								  && PlayerPrefs.GetString(gameEnum.Truck6UnLocked)=="true" && PlayerPrefs.GetString(gameEnum.Truck7UnLocked)=="true")
	  {
		if(lockTex2)    lockTex2.gameObject.SetActive(false);
	  }
	  
	  // Lock 3 needs at least 15 unlocked levels and all six trucks 2 to 7. Example: buying only
	  // the trucks pack hides lock 2, but lock 3 stays unless LevelsUnlocked is already 15 or
	  // more.
	  if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) >= 15 && PlayerPrefs.GetString(gameEnum.Truck2UnLocked)=="true" && 
			PlayerPrefs.GetString(gameEnum.Truck3UnLocked)=="true" && 
			PlayerPrefs.GetString(gameEnum.Truck4UnLocked)=="true" && PlayerPrefs.GetString(gameEnum.Truck5UnLocked)=="true" &&
		  PlayerPrefs.GetString(gameEnum.Truck6UnLocked)=="true" && PlayerPrefs.GetString(gameEnum.Truck7UnLocked)=="true")
	  {
		if(lockTex3) lockTex3.gameObject.SetActive(false);
	  }
   }
	
	
	
    // events....
    // Triggers when there was a problem with the purchase or purchase = cancelled
    private void purchaseFailedEvent( string error )
      {
		//  restore
		string sku1 = "com.norvatec.roaddriver3duphill.noads";
        // Any failure, including a cancel, queries inventory for the three SKUs.
        // queryInventorySucceededEvent then reapplies whatever the account already owns, so a
        // product bought earlier still unlocks here.
        string sku2 = "com.norvatec.roaddriver3duphill.unlockalltrucks";
        string sku3 = "com.norvatec.roaddriver3duphill.unlockalltrucksandlevels";

        string[] allSkus = new string[] { sku1, sku2, sku3 };
		GoogleIAB.queryInventory( allSkus);
      }
     
    // Triggers when there was a problem getting inventory
    private void queryInventoryFailedEvent( string error )
      {
      }
     
    // Triggers when the inventory check is successful and will contain Purchase and SkuDetails if there are any. Note that the purchases List will contain both managed and unmanaged purchases.
    private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
      {
       
        // Each purchase's productId is compared with the three SKU strings, which must match those
        // in purchaseSucceededEvent; other ids change nothing. Flags are written for each match,
        // and checkLocks runs once after the loop to hide the matching locks.
        Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
        Utils.logObject( purchases );
        Utils.logObject( skus );
		string sku1 = "com.norvatec.roaddriver3duphill.noads";
        string sku2 = "com.norvatec.roaddriver3duphill.unlockalltrucks";
        string sku3 = "com.norvatec.roaddriver3duphill.unlockalltrucksandlevels";
		foreach( GooglePurchase p in purchases)
		  {
			if(p.productId==sku1)
			  {
			    PlayerPrefs.SetString(gameEnum.NoAds,"true");
			  }
			if(p.productId==sku2)
			  {
			    PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck6UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck7UnLocked, "true");
				print (" kk22 unlocking all from store");
			  }
			if(p.productId==sku3)
			  {
			    // Writes exactly 15, the threshold checkLocks tests for lock 3.
			    PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 15);
				PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck6UnLocked, "true");
				PlayerPrefs.SetString(gameEnum.Truck7UnLocked, "true");
				print (" kk 1unlocking all from store");
			  }
		  }
		

		
		checkLocks();
      }
	
    /// <summary>
    /// Hides the bought product's own lock directly, then checkLocks may hide others. Example: the
    /// trucks-and-levels pack sets LevelsUnlocked to 15 and all six truck flags, which also meets
    /// lock 2's condition, so checkLocks hides lockTex2 as well.
    /// </summary>
    private void purchaseSucceededEvent( GooglePurchase purchase )
      {
		if(purchase.productId=="com.norvatec.roaddriver3duphill.noads")
		  {
			PlayerPrefs.SetString(gameEnum.NoAds,"true");
			lockTex1.gameObject.SetActive(false);
		  }
		if(purchase.productId=="com.norvatec.roaddriver3duphill.unlockalltrucks")
		  {
			PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck6UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck7UnLocked, "true");
			lockTex2.gameObject.SetActive(false);
			print("kk 444unlocking all from store");
		  }
		if(purchase.productId=="com.norvatec.roaddriver3duphill.unlockalltrucksandlevels")
		  {
			 PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 15);
			PlayerPrefs.SetString(gameEnum.Truck2UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck3UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck4UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck5UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck6UnLocked, "true");
			PlayerPrefs.SetString(gameEnum.Truck7UnLocked, "true");
			lockTex3.gameObject.SetActive(false);
			print("kk333 unlocking all from store");
		  }
		  checkLocks();
      }
}
