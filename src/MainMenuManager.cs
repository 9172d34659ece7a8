/*
 * Runs the title scene's menu: a main menu for picking which ship goes into play, a store for
 * buying locked ships with saved dollars, and an exit dialog. Start seeds PlayerPrefs on first
 * run, builds LockedArray from each ship object's saved flag, loads textures and fills the
 * description table. Update keeps the ship at index count visible and opens the exit dialog on
 * Escape. OnGUI draws one of the three screens on each call, chosen by showMainMenu and showExit.
 * The field count is shared by every screen as the index of the shown ship, and
 * AppLevelData.PlayerHelicopter holds the name of the ship in play.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour 
{
	/// <summary>
	/// Screen width and height are cached once in Start, and all layout scales from them, so a
	/// resolution change after Start is not picked up.
	/// </summary>
	int w;
	int h;
	
	/// <summary>
	/// These are button rectangles that LeanTween can move; their rect property is read on each
	/// OnGUI call, so the buttons slide while the tweens run.
	/// </summary>
	LTRect PlayBtnRect,StoreBtnRect,ShareBtnRect,MoreBtnRect,SoundBtnRect;
	
	Rect playRect,storeRect,shareRect,moreRect;
	/// <summary>
	/// Each flag picks between the on and off textures drawn under a MainMenu button; Start and the
	/// store's Back button set them to false.
	/// </summary>
	bool ShareCheck;
	Texture2D ShareOff,ShareOn;
	bool storeCheck;
	Texture2D storeOff,storeOn;
	bool playCheck;
	Texture2D playOff,playOn;
	bool moreCheck;
	Texture2D moreOff,moreOn;
	
	public GUIStyle TextStyle;
	
	public GUIStyle PlayGUIStyle;
	public GUIStyle StoreGUIStyle;
	public GUIStyle MoreGUIStyle;
	public GUIStyle ShareGUIStyle;
	public GUIStyle SoundGUIStyle;
	public GUIStyle NextGUIStyle;
	public GUIStyle PrevGUIStyle;
	
	public AudioClip ClickSound;
	
	bool showMainMenu,showExit;
	float Timer;
	float Timer_Delay=1;
	
	AppLevelData appLevelData;
	
	bool animated;
	
	bool SoundOn=true;
	
	public GUIStyle BackBtnGUIStyle;
	public GUIStyle TextGUIStyle;
	
	Texture2D MissilesTex;
	Texture2D RocketsTex;
	Texture2D GunTex;
	Texture2D DropBombsTex;
	Texture2D BigMissileTex;
	/// <summary>
	/// Rows are ship indices and must match Arr_Helicopters, since StoreUI reads a row by count.
	/// Column 0 holds the name, 1 the blurb and 2 the stat values, all filled by HelicopterDetails.
	/// </summary>
	public string[,] HelicopterDesc = new string[4,4];
	Rect DialogBoxRect;
	
	Texture2D DetailsBgTex;
	
	Texture2D DialogBgTex;
	Texture2D ExitTex;
	
	public GUIStyle YesBtnStyle;
	public GUIStyle NoBtnStyle;
	
	/// <summary>
	/// Index into Arr_Helicopters of the ship on show, read by Update, by every screen and by the
	/// description lookup.
	/// </summary>
	int count =0;
	
	public GameObject[] Arr_Helicopters;
	
	/// <summary>
	/// Holds the boxed int indices of ships whose saved unlock flag is 0; islocked reads it and a
	/// store purchase removes from it.
	/// </summary>
	public System.Collections.ArrayList LockedArray;
	
	public GUIStyle LockedTex;
	
	public Texture2D TitleTex;
	
	// Use this for initialization
	void Start () 
	{
		// These must be set before PositionsAndTextureLoaded, which sizes DialogBoxRect from them.
		w = Screen.width;
		h = Screen.height;
		
		appLevelData = AppLevelData.GetInstance();
		
		LockedArray = new System.Collections.ArrayList();
		
		showMainMenu = true;
		showExit=false;
		count =0;
		TextStyle.fontSize = AppLevelData.GetFontSize(34);
		
		// GetInt returns 0 for a missing key, so this block runs on the first launch only: it
		// unlocks the first ship, locks the other three and zeroes both currencies.
		if(PlayerPrefs.GetInt("FirstStart")==0)
		{
			
			PlayerPrefs.SetInt("Steregushchiy",1);
			PlayerPrefs.SetInt("Huitfeldt",0);
			PlayerPrefs.SetInt("Hamina",0);
			PlayerPrefs.SetInt("BattleShip",0);
			PlayerPrefs.SetInt ("FirstStart",1);
			PlayerPrefs.SetInt ("TotalDoller",0);
			PlayerPrefs.SetInt ("TotalCoins",0);
			PlayerPrefs.Save();
			
			
		}
		
		// Index i is locked when the PlayerPrefs integer keyed by that object's name is 0.
		// StoreUI's purchases write fixed keys per index, so the object names and those keys must
		// agree. Only the first four entries are checked.
		for(int i=0;i<4;i++)
		{
			print(Arr_Helicopters[i].name);
			if(PlayerPrefs.GetInt(Arr_Helicopters[i].name)==0)
			{
				
				LockedArray.Add(i);
			}
		}
		print(LockedArray.Count);
		
		// Hides every ship but index 0; Update then reactivates index count on every frame.
		for(int j=0;j<Arr_Helicopters.Length;j++)
		{
			if(j!=count)
			{
				Arr_Helicopters[j].SetActive(false);
			}
		}
		AppLevelData.PlayerHelicopter=Arr_Helicopters[count].name;
		
		PositionsAndTextureLoaded();
		
		HelicopterDetails();
		// Start positions lie off or low on screen (Play at 15 screen heights down, Sound a
		// quarter width left of the edge), and the first MainMenu call tweens them into place.
		// Height is w*0.0786, so with w=1000 each button is 120 by 78.6.
		ShareBtnRect= new LTRect(w*0.05f, h*1.0f, w*0.12f, w*0.1f*0.786f);
		StoreBtnRect= new LTRect(w*0.05f, h*0.5f, w*0.12f, w*0.1f*0.786f);
		MoreBtnRect= new LTRect(w*0.05f, h*0.75f, w*0.12f, w*0.1f*0.786f);
		PlayBtnRect= new LTRect(w*0.82f, h*15f, w*0.12f, w*0.1f*0.786f);
		SoundBtnRect = new LTRect(w*-0.25f,h*0.02f,w*0.1f, w*0.1f*0.786f);
		
		shareRect= new Rect(w*0.85f, Screen.height*0.18f, w*0.12f, w*0.12f*0.75f);
		storeRect= new Rect(w*0.55f, Screen.height*0.18f, w*0.12f, w*0.12f*0.75f);
		playRect= new Rect(w*0.0f, Screen.height*0.18f, w*0.32f, (w*0.32f)*0.30f);
		moreRect= new Rect(w*0.7f, Screen.height*0.18f, w*0.12f, w*0.12f*0.75f);
		
		ShareCheck = false;
		storeCheck=false;
		playCheck = false;
		moreCheck=false;
		
		AdsManager.HideBanner();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This runs on every frame so that, after count changes in the store, the new ship appears
		// even though the store's arrows only hide the others.
		Arr_Helicopters[count].SetActive(true);
		
		// Escape opens the exit dialog from either screen, because showMainMenu goes false and
		// showExit true.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			showMainMenu=false;
			showExit=true;
		}
		
	}
	
	void OnGUI()
	{				
		// The title is drawn first, before any of the three screens, so anything drawn later
		// overlaps it; its top edge sits w*0.57 above the screen bottom.
		GUI.DrawTexture(new Rect(w*0.28f,h-w*0.57f, w*0.28f*1.5f,w*0.22f),TitleTex);
		
		if(showMainMenu)
		{
			MainMenu();
		}
		else if(!showMainMenu && showExit)
		{
			ExitDialog();
		}
		else
		{		
			// With both flags false the store shows; the Store button reaches it by clearing
			// showMainMenu alone.
			StoreUI();
		}
		
	}
	
	/// <summary>
	/// Draws the currency totals, the four menu buttons, the sound toggle and the Prev/Next ship
	/// arrows. Choosing a ship here sets AppLevelData.PlayerHelicopter before Play loads
	/// SelectionMenu.
	/// </summary>
	void MainMenu()
	{
		GUI.Label(new Rect(w*0.72f,h*0.05f,w*0.20f, h*0.20f),"Total Dollers $"+PlayerPrefs.GetInt("TotalDoller"),TextStyle);
		GUI.Label(new Rect(w*0.72f,h*0.1f,w*0.20f, h*0.20f),"Total Coins: "+PlayerPrefs.GetInt("TotalCoins"),TextStyle);
		
		// The buttons below use empty content with their GUIStyles, and these textures are drawn
		// first so that the button hit areas sit over them.
		if(!ShareCheck)
			GUI.DrawTexture(ShareBtnRect.rect,ShareOff);
		else
			GUI.DrawTexture(ShareBtnRect.rect,ShareOn);
			
			if(!storeCheck)
				GUI.DrawTexture(StoreBtnRect.rect,storeOff);		
		else
			GUI.DrawTexture(StoreBtnRect.rect,storeOn);
			
			if(!playCheck)
				GUI.DrawTexture(PlayBtnRect.rect,playOff);
		else
			GUI.DrawTexture(PlayBtnRect.rect,playOn);
			
			if(!moreCheck)
				GUI.DrawTexture(MoreBtnRect.rect,moreOff);
		else
			GUI.DrawTexture(MoreBtnRect.rect,moreOn);
			
			
			// animated is never reset, so the slide-in plays once per component life, not on each
			// return from the store. Each tween runs 1 second with easeOutExpo; Play keeps its x
			// and Sound keeps its y.
			if(!animated)
		{
			animated = true;
			LeanTween.move(ShareBtnRect,new Vector2(w*0.05f, h*0.62f),1).setEase (LeanTweenType.easeOutExpo);
			LeanTween.move(MoreBtnRect,new Vector2(w*0.05f, h*0.8f),1).setEase (LeanTweenType.easeOutExpo);
			LeanTween.move(StoreBtnRect,new Vector2(w*0.05f, h*0.44f),1).setEase (LeanTweenType.easeOutExpo);
			LeanTween.move(PlayBtnRect,new Vector2(PlayBtnRect.x, h-w*0.12f),1).setEase (LeanTweenType.easeOutExpo);
			LeanTween.move(SoundBtnRect,new Vector2(w*0.02f, SoundBtnRect.y),1).setEase (LeanTweenType.easeOutExpo);
		}
		
		// PlayerHelicopter already holds the ship picked with the arrows, so loading the scene
		// needs no further setup here.
		if(GUI.Button(PlayBtnRect.rect,string.Empty,PlayGUIStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			Application.LoadLevel("SelectionMenu");
		}
		
		// Resetting count to 0 makes the store open on the first ship; Update shows it on the next
		// frame.
		if(GUI.Button(StoreBtnRect.rect,string.Empty,StoreGUIStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			Arr_Helicopters[count].SetActive(false);
			count=0;
			
			
			showMainMenu=false;
		}
		
		if(GUI.Button(ShareBtnRect.rect,string.Empty,ShareGUIStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			SocialNetworks.ShareURL("Warship Modern Battle",
			                        "https://play.google.com/store/apps/details?id=com.example.warship");
		}
		
		
		
		// Unlike the other buttons, this one plays no click sound.
		if(GUI.Button(MoreBtnRect.rect,string.Empty,MoreGUIStyle))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		}
		
		if(GUI.Button(SoundBtnRect.rect,string.Empty,SoundGUIStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			// AudioListener.pause halts all scene audio until it is cleared. The icon changes
			// through the shared SoundGUIStyle's background, loaded from Resources again on each
			// toggle.
			if(SoundOn)
			{				
				SoundOn=false;
				AudioListener.pause=true;
				SoundGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/sound_off");
			}
			else
			{				
				SoundOn=true;
				AudioListener.pause=false;
				SoundGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/sound_on");
			}
		}
		// The button is shown only when count is not 0, so the decrement always runs; the loop
		// then steps down past locked indices, wrapping to 3. With count=3 and indices 1 and 2
		// locked, it goes to 2, then 1, and stops at 0.
		if(count !=0 && GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.4f,Screen.width*0.1f,Screen.height*0.2f),string.Empty,PrevGUIStyle))
		{
			
			if(count >0)
				count--;
			else
				count = Arr_Helicopters.Length;
			
			
			while(islocked(count))
			{
				
				if(count>0)
					count--;
				else
					count = 3;
			}
			
			// Only the chosen ship stays active, and its name is stored as the ship in play.
			for(int i=0;i<Arr_Helicopters.Length;i++)
			{
				if(i!=count)
				{
					Arr_Helicopters[i].SetActive(false);
				}
				else
				{
					Arr_Helicopters[i].SetActive(true);
				}
			}
			
			AppLevelData.PlayerHelicopter=Arr_Helicopters[count].name;
			
		}
		
		// The Next button is hidden on the last unlocked ship, wherever the locked ones stand.
		int lastUnlocked=Arr_Helicopters.Length-1;
		// Steps down from the last index past locked ones; with index 3 locked and 1 and 2
		// unlocked, lastUnlocked is 2.
		while(islocked(lastUnlocked))
			lastUnlocked--;
		// Steps up, skipping locked ships and wrapping past 3 to 0; with count=0 and indices 1 and
		// 2 locked, it goes to 1, then 2, and stops at 3. The fixed 3 treats four ships as the
		// set, as Start's lock scan does.
		if(count !=lastUnlocked && GUI.Button(new Rect(Screen.width*0.85f,Screen.height*0.4f,Screen.width*0.1f,Screen.height*0.2f),string.Empty,NextGUIStyle))
		{												
			if(count <3)
				count++;
			else
				count = 0;
			
			
			while(islocked(count))
			{
				
				
				if(count <3)
					count++;
				else
					count = 0;
			}
			
			for(int i=0;i<Arr_Helicopters.Length;i++)
			{
				if(i!=count)
				{
					Arr_Helicopters[i].SetActive(false);
				}
				else
				{
					Arr_Helicopters[i].SetActive(true);
				}
			}
			
			AppLevelData.PlayerHelicopter=Arr_Helicopters[count].name;
			
		}
	}
	
	
	/// <summary>
	/// Browses every ship, locked or not: a price and buy button for locked ones, weapon icons by
	/// rank, and a stats panel. Its arrows change count but not PlayerHelicopter, so browsing
	/// leaves the ship in play unchanged.
	/// </summary>
	void StoreUI()
	{
				
		
		// This label is drawn for counts 1 to 3, the ships sold for dollars, and 4.
		if(count ==1 || count == 2 || count == 3)
			GUI.Label(new Rect(w*0.72f,h*0.05f,w*0.20f, h*0.20f),"Total Dollers $"+PlayerPrefs.GetInt("TotalDoller"),TextStyle);
		else if(count ==4)
			GUI.Label(new Rect(w*0.72f,h*0.05f,w*0.20f, h*0.20f),"Total Coins: "+PlayerPrefs.GetInt("TotalCoins"),TextStyle);
		
		// HelicoptersRank is looked up by the object's name, and object.Equals compares the stored
		// value with a boxed int, so a match needs an int equal to the rank. Higher ranks add
		// icons leftward: rank 1 shows rockets and gun, 2 adds bombs, and 3 to 5 add missiles.
		if(object.Equals(AppLevelData.HelicoptersRank[Arr_Helicopters[count].name],1))
		{
			// Each icon is w*0.09 wide and w*0.06 tall, sits on the bottom edge and is spaced
			// w*0.11 from the next; with w=1000 the gun starts at x=875 and the rockets at 765.
			GUI.DrawTexture(new Rect((w*0.88f)-(w*0.115f),h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),RocketsTex);
			GUI.DrawTexture(new Rect((w*0.99f)-(w*0.115f),h-(w*0.12f*0.5f),(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),GunTex);
		}
		else if(object.Equals(AppLevelData.HelicoptersRank[Arr_Helicopters[count].name],2))
		{
			GUI.DrawTexture(new Rect((w*0.77f)-(w*0.115f) ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),DropBombsTex);
			GUI.DrawTexture(new Rect((w*0.88f)-(w*0.115f)  ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),RocketsTex);
			GUI.DrawTexture(new Rect((w*0.99f)-(w*0.115f)  ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),GunTex);
		}
		else if(object.Equals(AppLevelData.HelicoptersRank[Arr_Helicopters[count].name],3))
		{
			GUI.DrawTexture(new Rect((w*0.66f)-(w*0.115f) ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),MissilesTex);
			GUI.DrawTexture(new Rect((w*0.77f)-(w*0.115f) ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),DropBombsTex);
			GUI.DrawTexture(new Rect((w*0.88f)-(w*0.115f)  ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),RocketsTex);
			GUI.DrawTexture(new Rect((w*0.99f)-(w*0.115f)  ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),GunTex);
		}
		else if(object.Equals(AppLevelData.HelicoptersRank[Arr_Helicopters[count].name],4) || object.Equals(AppLevelData.HelicoptersRank[Arr_Helicopters[count].name],5))
		{
			GUI.DrawTexture(new Rect((w*0.66f)-(w*0.115f) ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),MissilesTex);
			GUI.DrawTexture(new Rect((w*0.77f)-(w*0.115f) ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),DropBombsTex);
			GUI.DrawTexture(new Rect((w*0.88f)-(w*0.115f)  ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),RocketsTex);
			GUI.DrawTexture(new Rect((w*0.99f)-(w*0.115f)  ,h-(w*0.12f*0.5f) ,(w*0.12f*0.5f)*1.5f,w*0.12f*0.5f),GunTex);
		}
		
		
		// Going back hides the store ship and resets count to 0, so the main menu starts on the
		// first ship, which is then the one in play.
		if(GUI.Button(new Rect(w*0.015f,h-w*0.07f,w*0.25f,w*0.075f),string.Empty,BackBtnGUIStyle))
		{
			// The store's arrows never set PlayerHelicopter, so leaving through Back is what fixes
			// the ship in play.
			showMainMenu=true;
			
			Arr_Helicopters[count].SetActive(false);
			count=0;
			AppLevelData.PlayerHelicopter=Arr_Helicopters[count].name;
			
			ShareCheck = false;
			storeCheck=false;
			playCheck = false;
			moreCheck=false;
			
			
			
		}
		
		// x is the horizontal centre of the lock button: half the width left over by a 0.66-height
		// panel, plus 0.63 heights. On a 1920 by 1080 screen, x = 603.6 + 680.4 = 1284.
		float x;
		x = (Screen.width-Screen.height*0.66f)/2;
		x+=Screen.height*0.63f;
		// At most one branch can match, since each tests a different count, and each purchase key
		// is tied to one fixed index.
		if(PlayerPrefs.GetInt("Huitfeldt")==0 && count == 1)
		{
			if(GUI.Button(new Rect(x-Screen.width*0.09f,Screen.height*0.35f,Screen.width*0.18f,Screen.height*0.26f),string.Empty,LockedTex))
			{
				// The test is strictly greater, so a balance of exactly the price is not enough.
				// On purchase the price is deducted, the flag is saved and the index is dropped
				// from LockedArray, so MainMenu's arrows can reach the ship at once.
				if(PlayerPrefs.GetInt("TotalDoller") > 500)
				{
					
					
					PlayerPrefs.SetInt("TotalDoller",PlayerPrefs.GetInt("TotalDoller")-500);
					PlayerPrefs.SetInt("Huitfeldt",1);
					PlayerPrefs.Save();
					
					// IndexOf finds the boxed index by value, and RemoveAt drops that slot.
					LockedArray.RemoveAt(LockedArray.IndexOf(count));
				}
			}
		}
		else if(PlayerPrefs.GetInt("Hamina")==0 && count==2)
		{
			if(GUI.Button(new Rect(x-Screen.width*0.09f,Screen.height*0.35f,Screen.width*0.18f,Screen.height*0.26f),string.Empty,LockedTex))
			{
				if(PlayerPrefs.GetInt("TotalDoller")>1000)
				{
					
					
					PlayerPrefs.SetInt("TotalDoller",PlayerPrefs.GetInt("TotalDoller")-1000);
					PlayerPrefs.SetInt("Hamina",1);
					PlayerPrefs.Save();
					LockedArray.RemoveAt(LockedArray.IndexOf(count));
				}
			}
		}
		else if(PlayerPrefs.GetInt("BattleShip")==0 && count == 3)
		{
			if(GUI.Button(new Rect(x-Screen.width*0.09f,Screen.height*0.35f,Screen.width*0.18f,Screen.height*0.26f),string.Empty,LockedTex))
			{
				if(PlayerPrefs.GetInt("TotalDoller")>1500)
				{
					
					PlayerPrefs.SetInt("TotalDoller",PlayerPrefs.GetInt("TotalDoller")-1500);
					PlayerPrefs.SetInt("BattleShip",1);
					PlayerPrefs.Save();
					LockedArray.RemoveAt(LockedArray.IndexOf(count));
				}
			}
		}
		
		
		// The store's arrows step by one without skipping locked ships and only hide the other
		// ships; Update shows the new count on the next frame.
		if(count !=0 && GUI.Button(new Rect(Screen.height*0.66f,Screen.height*0.6f,Screen.width*0.1f,Screen.height*0.2f),string.Empty,PrevGUIStyle))
		{
			if(count >0)
				count--;
			
			for(int i=0;i<Arr_Helicopters.Length;i++)
			{
				if(i!=count)
				{
					Arr_Helicopters[i].SetActive(false);
				}
			}
			
		}
		
		if(count !=Arr_Helicopters.Length-1 && GUI.Button(new Rect(Screen.width*0.85f,Screen.height*0.6f,Screen.width*0.1f,Screen.height*0.2f),string.Empty,NextGUIStyle))
		{
			
			if(count <4)
				count++;
			for(int i=0;i<Arr_Helicopters.Length;i++)
			{
				if(i!=count)
				{
					Arr_Helicopters[i].SetActive(false);
				}
			}
			
		}
		
		
		// TextGUIStyle is a single shared style, so each label sets its size and colour just
		// before drawing; the orange caption is followed by a reset to white for the price.
		if(PlayerPrefs.GetInt("Huitfeldt")==0 && count == 1)
		{
			TextGUIStyle.fontStyle=FontStyle.Bold;
			TextGUIStyle.fontSize = AppLevelData.GetFontSize(16);
			TextGUIStyle.normal.textColor = new Color(0.89f,0.57f,0.20f);
			GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.01f,Screen.width,Screen.height),"Price: ",TextGUIStyle);
			TextGUIStyle.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width*0.50f,Screen.height*0.01f,Screen.width,Screen.height),"$500",TextGUIStyle);
		}
		else if(PlayerPrefs.GetInt("Hamina")==0 && count==2)
		{
			TextGUIStyle.fontStyle=FontStyle.Bold;
			TextGUIStyle.fontSize = AppLevelData.GetFontSize(16);
			TextGUIStyle.normal.textColor = new Color(0.89f,0.57f,0.20f);
			GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.01f,Screen.width,Screen.height),"Price: ",TextGUIStyle);
			TextGUIStyle.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width*0.50f,Screen.height*0.01f,Screen.width,Screen.height),"$1000",TextGUIStyle);
			
		}
		else if(PlayerPrefs.GetInt("BattleShip")==0 && count == 3)
		{
			TextGUIStyle.fontStyle=FontStyle.Bold;
			TextGUIStyle.fontSize = AppLevelData.GetFontSize(16);
			TextGUIStyle.normal.textColor = new Color(0.89f,0.57f,0.20f);
			GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.01f,Screen.width,Screen.height),"Price: ",TextGUIStyle);
			TextGUIStyle.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width*0.50f,Screen.height*0.01f,Screen.width,Screen.height),"$1500",TextGUIStyle);
		}
		// Bottom strip behind the weapon icons, running from w*0.265 to the right edge and w*0.07
		// tall.
		GUI.DrawTexture(new Rect(w*0.265f,h-w*0.07f,w-w*0.265f,w*0.07f),DetailsBgTex);
		
		TextGUIStyle.fontSize = AppLevelData.GetFontSize(20);
		GUI.Label(new Rect(w*0.30f,h-w*0.05f,Screen.width,Screen.height),"Loded Weapons: ",TextGUIStyle);
		
		// The panel is sized from screen height only; BeginGroup makes the rects inside it
		// relative to topRect until EndGroup.
		Rect topRect = new Rect(w*0.02f, h*0.06f, h*0.63f, h*0.82f);
		
		GUI.BeginGroup(topRect);
		
		GUI.DrawTexture(new Rect(0.0f,0.0f,topRect.width,topRect.height),DetailsBgTex);
		
		TextGUIStyle.fontSize = AppLevelData.GetFontSize(18);
		TextGUIStyle.normal.textColor = new Color(0.03f,0.74f,0.01f,1f);
		GUI.Label(new Rect(topRect.width*0.005f,topRect.height*0.0f,topRect.width,topRect.height),HelicopterDesc[count,0],TextGUIStyle);
		
		
		TextGUIStyle.fontSize = AppLevelData.GetFontSize(32);
		TextGUIStyle.normal.textColor = Color.white;
		GUI.Label(new Rect(topRect.width*0.015f,topRect.height*0.17f,topRect.width*0.45f,topRect.height),HelicopterDesc[count,1],TextGUIStyle);
		
		TextGUIStyle.normal.textColor = new Color(0.03f,0.7f,0.01f,1f);
		// These ten captions line up line by line with the values in column 2 of HelicopterDesc,
		// drawn at 27% of the panel width. A value that spans several lines, as propulsion does,
		// runs on below the last caption.
		GUI.Label(new Rect(topRect.width*0.02f,topRect.height*0.38f,topRect.width,topRect.height),"Top Speed: \nRange: \nWeight: \nLength: \nPower: \nBeam: \nDraught: \nType: \nComplement: \nPropulsion: \n",TextGUIStyle);
		TextGUIStyle.normal.textColor = Color.white;
		GUI.Label(new Rect(topRect.width*0.27f,topRect.height*0.38f,topRect.width,topRect.height),HelicopterDesc[count,2],TextGUIStyle);
		
		GUI.EndGroup();
		
		
	}
	
	/// <summary>
	/// Dims the whole screen and draws a centred box with Yes, which quits, and No, which returns
	/// to the main menu.
	/// </summary>
	void ExitDialog()
	{
		GUI.DrawTexture(new Rect(0,0,w,h),DialogBgTex);
		
		GUI.BeginGroup(DialogBoxRect);
		
		GUI.DrawTexture(new Rect(0,0,DialogBoxRect.width,DialogBoxRect.height),ExitTex);
		
		// Button rects are relative to DialogBoxRect because of BeginGroup; both buttons are 0.2
		// box widths wide and sit at 60% of its height.
		if(GUI.Button(new Rect(DialogBoxRect.width*0.15f,DialogBoxRect.height*0.6f,DialogBoxRect.width*0.2f,DialogBoxRect.width*0.1f),string.Empty,YesBtnStyle))
		{
			Application.Quit();
		}
		
		if(GUI.Button(new Rect(DialogBoxRect.width*0.63f,DialogBoxRect.height*0.6f,DialogBoxRect.width*0.2f,DialogBoxRect.width*0.1f),string.Empty,NoBtnStyle))
		{
			// Clearing showExit and setting showMainMenu returns to the menu, not the store, on the
			// ship in play.
			showMainMenu=true;
			showExit=false;
			Arr_Helicopters[count].SetActive(false);
			// Restores count to the ship whose name matches PlayerHelicopter, so a ship browsed in
			// the store before Escape is hidden and Update shows the ship in play again. If no
			// name matches, count keeps its value.
			for(int i=0;i<Arr_Helicopters.Length;i++)
				if(Arr_Helicopters[i].name==AppLevelData.PlayerHelicopter)
					count=i;
		}
		
		GUI.EndGroup();
	}
	
	
	
	/// <summary>
	/// Loads button, icon and dialog textures from Resources into the public GUIStyles and private
	/// fields, and sizes the exit box; Start calls it before the first OnGUI. The styles are shared
	/// objects, so each background set here holds for every button drawn with that style.
	/// </summary>
	void PositionsAndTextureLoaded()
	{
		
		PlayGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/play_off");
		StoreGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/store_off");
		MoreGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/more_off");
		ShareGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/share_off");
		SoundGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/sound_on");
		NextGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/Next_off");
		NextGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/Next_on");
		NextGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/Next_on");
		PrevGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/Prev_off");
		PrevGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/Prev_on");
		PrevGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/Prev_on");
		
		ShareOff= (Texture2D)Resources.Load("MainMenu/share_off");
		ShareOn= (Texture2D)Resources.Load("MainMenu/share_on");
		storeOff= (Texture2D)Resources.Load("MainMenu/store_off");
		storeOn= (Texture2D)Resources.Load("MainMenu/store_on");
		playOff= (Texture2D)Resources.Load("MainMenu/play_off");
		playOn= (Texture2D)Resources.Load("MainMenu/play_on");
		moreOff= (Texture2D)Resources.Load("MainMenu/more_off");
		moreOn= (Texture2D)Resources.Load("MainMenu/more_on");
		
		PlayGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/play_on");
		StoreGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/store_on");
		MoreGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/more_on");
		ShareGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/share_on");
		
		
		
		
		
		BackBtnGUIStyle.normal.background = (Texture2D)Resources.Load("SelectionMenu/back_off");
		BackBtnGUIStyle.hover.background = (Texture2D)Resources.Load("SelectionMenu/back_on");
		BackBtnGUIStyle.active.background = (Texture2D)Resources.Load("SelectionMenu/back_on");
		
		
		MissilesTex = (Texture2D)Resources.Load("StoreMenu/Missils_icon");
		RocketsTex = (Texture2D)Resources.Load("StoreMenu/BigGun_Icons");
		GunTex = (Texture2D)Resources.Load("StoreMenu/Gun_Icon");
		DropBombsTex = (Texture2D)Resources.Load("StoreMenu/DropBombs_icon");
		BigMissileTex = (Texture2D)Resources.Load("StoreMenu/Big_Missile_Icon");
		DetailsBgTex = (Texture2D)Resources.Load("StoreMenu/store_dialog");
		
		LockedTex.normal.background = (Texture2D)Resources.Load("StoreMenu/Locklarge");
		
		// The box is centred, 0.7w wide and 0.35w tall; with w=1000 and h=600 it spans x 150 to
		// 850 and y 125 to 475.
		DialogBoxRect= new Rect(w*0.5f-w*0.35f,h*0.5f-w*0.175f,w*0.7f,w*0.35f);
		
		
		DialogBgTex = (Texture2D)Resources.Load("GamePlay/dialog_bg");
		ExitTex = (Texture2D)Resources.Load("MainMenu/Exit_title");
		
		YesBtnStyle.normal.background= (Texture2D)Resources.Load("MainMenu/tick_off");
		YesBtnStyle.hover.background= (Texture2D)Resources.Load("MainMenu/tick_on");
		YesBtnStyle.active.background= (Texture2D)Resources.Load("MainMenu/tick_on");
		
		NoBtnStyle.normal.background= (Texture2D)Resources.Load("MainMenu/cross_off");
		NoBtnStyle.hover.background= (Texture2D)Resources.Load("MainMenu/cross_on");
		NoBtnStyle.active.background= (Texture2D)Resources.Load("MainMenu/cross_on");
	}
	
	/// <summary>
	/// Fills rows 0 to 3 of HelicopterDesc, each row describing the Arr_Helicopters entry at the
	/// same index. Lines in column 2 follow the caption order drawn in StoreUI, with leading spaces
	/// indenting them as drawn.
	/// </summary>
	void HelicopterDetails()
	{
		/*********** HelicopterDesc[N,M] : here  N = Helicopter level, M=0 gives Name, M=1 gives Description,  M=2 gives Details ********/
		
		/****************** Helicopter Level 1 details ***************/
		
		HelicopterDesc[0,0] = "Steregushchiy";
		HelicopterDesc[0,1] = "Steregushchiy (Стерегущий \n- Watchful) is the lead ship\nof the latest class of \ncorvettes of the Russian Navy ";
		HelicopterDesc[0,2] = "    27 kn (50 km/h)\n7,400 km at 26 km/h \n2,100 tons \n104.5 m (343 ft) \n17.9 MW \n11.1m (36 ft) \n3.7 m (12 ft) \nSteregushchy-class corvette \n    100 \n    2 shaft CODAD,\n    4 16D49 diesels\n    24.000hp (17.9 MW),\n    power supply AC\n    4x630kw diesel genset";
		
		
		/***************** Helicopter Level 2 details **************/
		
		HelicopterDesc[1,0] = "Huitfeldt-class\nfrigate";
		HelicopterDesc[1,1] = "The Iver Huitfeldt class is\na three-ship class of frigates\nthat entered service\nwith the Royal Danish Navy";
		HelicopterDesc[1,2] = "    28 knots (52 km/h)\n17,000 km at 33 km/h\n6,645 tonnes \n138.7 m (455 ft)\n 8.2x4 MW \n19.75 m (64.8 ft) \n5.3 m (17 ft) \nAir defence frigate \n    165\n   Four MTU 8000 20V M70\n   diesel engines,\n   8.2 MW each";
		
		
		/***************** Helicopter Level 3 details **************/
		
		HelicopterDesc[2,0] = "Hamina";
		HelicopterDesc[2,1] = "Technically they are classified\nas 'missile fast attack craft'\nor ohjusvene, literally 'missile\nboat'.";
		HelicopterDesc[2,2] = "    30+ knots\n500 nmi (930 km) \n250 tons \n51 m (167 ft)\n5520x2 kW \n8.5 m (28 ft)\n 1.7 m (5 ft 7 in) \nFast attack craft\n    26\n   2 × MTU 16V 538 TB93\n   diesels;\n   5520kW.2 × Rolls Royce\n   Kamewa 90SII waterjets";
		
		/***************** Helicopter Level 4 details **************/
		
		HelicopterDesc[3,0] = "Admiral Sergey\nGorshkov";
		HelicopterDesc[3,1] = "The Admiral Gorshkov-class frigate,\nalso known as Project 22350,\nare a class of frigate of the \nRussian Navy..";
		HelicopterDesc[3,2] = "    29.5 kn (54.6 km/h)\n8,300 km at 26 km/h) \n4,550 tonnes \n135 m (443 ft)\n48,000 kW \n16.4 m (54 ft) \n4.5 m (15 ft) \nProject 22350\n    180-210\n   2 shaft CODAG;\n   2 10D49 cruise diesel \n   5,200 shp (3,900 kW);\n   2 M90FR boost gas\n   turbines 27,500 shp ";
		
	}
	
	/// <summary>
	/// ArrayList.Contains compares with Equals, so a boxed index matches by value. Any index absent
	/// from LockedArray counts as unlocked, including indices past 3.
	/// </summary>
	bool islocked(int index)
	{
		
		if (LockedArray.Contains(index))
			return true;
		return false;
	}
	
}
