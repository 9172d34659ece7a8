/*
 * Draws the in-mission touch HUD with immediate-mode GUI and runs the play, paused, failed and
 * completed states. Start resets the static state, lays out rects from the screen size and loads
 * button textures. Update reads the joystick position from PlayerPrefs. On each call, OnGUI first
 * checks for victory (no targets left) or defeat (health not above zero), saves progress and
 * earnings, and then draws the screen for gameState. Movement input goes into Helicopter_Script's
 * static fields and turnRatio, and the weapon buttons call Helicopter_Weapon_Script.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GamePlayGUI : MonoBehaviour {

   public Helicopter_Script HelicopterScript;
   public Helicopter_Weapon_Script HelicopterWeaponScript;
   
   /// <summary>
   /// Screen size is cached in Start, and every rect is scaled from it, so the layout does not
   /// follow a resize made after Start.
   /// </summary>
   private float w = 0;
   private float h = 0;
   private Rect MissileBtnRect;
   private Rect DropBombBtnRect;
   public GUIStyle ForwardBtnStyle;
   public GUIStyle BackwardBtnStyle;
   public GUIStyle LeftBtnStyle;
   public GUIStyle RightBtnStyle;
   public GUIStyle GunBtnStyle;
   public GUIStyle MissileBtnStyle;
   public GUIStyle RocketsBtnStyle;
   public GUIStyle DropBombsBtnStyle;
   public AudioClip TargetLockedClip;
   /// <summary>
   /// It is static, so its value outlives a scene reload; Start sets it back to 0, and
   /// GamePlayButtons sets it to -1 for left, 1 for right and 0 otherwise.
   /// </summary>
   [NonSerialized]
   public static float turnRatio = 0;
   
   //buttons
   public GUIStyle PauseBtnStyle;
   
   //DIALOGS
   private Rect DialogBoxRect;
   private Texture2D DialogBgTex;
   private Texture2D AccomplishedTex;
       
   private Texture2D FailedTex;
   public GUIStyle RestartBtnStyle;
   public GUIStyle MenuBtnStyle;
  
   private Texture2D PausedTex;
   public GUIStyle ResumeBtnStyle;
  
   private Texture2D MissionCompleteTex;
   private Texture2D TapToFinishTex;
   public GUIStyle TransparentStyle;
   private bool MissionCompleted = false;
   private float MissionCmpltTimer = 0;
   private float TapTimer = 0;
   private float TapTimerDelay = 0.4f;
  
   /// <summary>
   /// This picks the extra weapon buttons: rank 2 shows bombs only, ranks 3 and 4 show bombs and
   /// missiles, and other ranks show neither.
   /// </summary>
   private int HelicopterRank = 0;
   
   /// <summary>
   /// It is static like turnRatio, so a reloaded scene would start in the old state if Start did
   /// not set PLAY.
   /// </summary>
   [NonSerialized]
   public static GameStates gameState = GameStates.PLAY;
   /// <summary>
   /// This makes sure the "finish" flag is written only once on failure, although OnGUI sees the
   /// failed condition on every call.
   /// </summary>
   private bool ShowAd;
   
   
    //control
    public bool turnLeft;
    public bool turnRight;
    public float moveX;
    public float moveY;
    public Vector2 moveInput;

    public virtual void Start () {
		//hide Ad
	 	AdsManager.HideBanner();
		
	  //control settings
	  turnRatio = 0;
	  turnLeft = false;
	  turnRight = false;
   	w = Screen.width;
    h = Screen.height;
    // Restart in the paused dialog reloads the level while timeScale is still 0, so the timeScale
    // must be restored here.
    Time.timeScale = 1;
    gameState = GameStates.PLAY;
    ShowAd = false;
	
   	// HelicoptersRank is keyed by the selected helicopter's name and holds boxed values, so the
   	// entry is unboxed to an int.
   	HelicopterRank = RuntimeServices.UnboxInt32(AppLevelData.HelicoptersRank[AppLevelData.PlayerHelicopter]);
	
	// Both sides come from the width, which keeps the buttons square, and y is measured up from
	// the bottom. For 1280x720 the missile rect is at (985.6, 451.2) and is 128 by 128.
	MissileBtnRect = new Rect (w * 0.77f, h - w * 0.21f, w * 0.1f, w * 0.1f);
	DropBombBtnRect = new Rect (w * 0.87f, h - w * 0.25f, w * 0.1f, w * 0.1f);

	// Hover and active share the "On" texture, so a pressed button shows the lit image.
	ForwardBtnStyle.normal.background = Resources.Load("GamePlay/Forward_Off") as Texture2D;
	ForwardBtnStyle.hover.background = Resources.Load("GamePlay/Forward_On") as Texture2D;			
	ForwardBtnStyle.active.background = Resources.Load("GamePlay/Forward_On") as Texture2D;		
	
	BackwardBtnStyle.normal.background = Resources.Load("GamePlay/Backward_Off") as Texture2D;
	BackwardBtnStyle.hover.background = Resources.Load("GamePlay/Backward_On") as Texture2D;			
	BackwardBtnStyle.active.background = Resources.Load("GamePlay/Backward_On") as Texture2D;	
	
	LeftBtnStyle.normal.background = Resources.Load("GamePlay/Left_Off") as Texture2D;
	LeftBtnStyle.hover.background = Resources.Load("GamePlay/Left_On") as Texture2D;			
	LeftBtnStyle.active.background = Resources.Load("GamePlay/Left_On") as Texture2D;	
	
	RightBtnStyle.normal.background = Resources.Load("GamePlay/Right_Off") as Texture2D;
	RightBtnStyle.hover.background = Resources.Load("GamePlay/Right_On") as Texture2D;			
	RightBtnStyle.active.background = Resources.Load("GamePlay/Right_On") as Texture2D;	
	
	GunBtnStyle.normal.background = Resources.Load("GamePlay/MachineGun_Off") as Texture2D;
	GunBtnStyle.hover.background = Resources.Load("GamePlay/MachineGun_On") as Texture2D;			
	GunBtnStyle.active.background = Resources.Load("GamePlay/MachineGun_On") as Texture2D;		
	
	RocketsBtnStyle.normal.background = Resources.Load("GamePlay/Rockets_Off") as Texture2D;
	RocketsBtnStyle.hover.background = Resources.Load("GamePlay/Rockets_On") as Texture2D;			
	RocketsBtnStyle.active.background = Resources.Load("GamePlay/Rockets_On") as Texture2D;		

	DropBombsBtnStyle.normal.background = Resources.Load("GamePlay/DropBombs_Off") as Texture2D;
	DropBombsBtnStyle.hover.background = Resources.Load("GamePlay/DropBombs_On") as Texture2D;			
	DropBombsBtnStyle.active.background = Resources.Load("GamePlay/DropBombs_On") as Texture2D;		
	
	MissileBtnStyle.normal.background = Resources.Load("GamePlay/Missiles_Off") as Texture2D;
	MissileBtnStyle.hover.background = Resources.Load("GamePlay/Missiles_On") as Texture2D;			
	MissileBtnStyle.active.background = Resources.Load("GamePlay/Missiles_On") as Texture2D;		
	
	PauseBtnStyle.normal.background = Resources.Load("GamePlay/Pause_Off") as Texture2D;
	PauseBtnStyle.hover.background = Resources.Load("GamePlay/Pause_On") as Texture2D;			
	PauseBtnStyle.active.background = Resources.Load("GamePlay/Pause_On") as Texture2D;		
	//dialog settings	
	DialogBoxRect = new Rect(w * 0.15f, h * 0.2f, w * 0.7f, h * 0.6f);
	DialogBgTex = Resources.Load("GamePlay/dialog_bg") as Texture2D;
	
	AccomplishedTex = Resources.Load("GamePlay/Accomplished_title") as Texture2D;
	FailedTex = Resources.Load("GamePlay/Failed_title") as Texture2D;
	PausedTex = Resources.Load("GamePlay/Pause_title") as Texture2D;
	
	RestartBtnStyle.normal.background = Resources.Load("GamePlay/restart_off") as Texture2D;
	RestartBtnStyle.hover.background = Resources.Load("GamePlay/restart_on") as Texture2D;			
	RestartBtnStyle.active.background = Resources.Load("GamePlay/restart_on") as Texture2D;		
	
	MenuBtnStyle.normal.background = Resources.Load("GamePlay/home_off") as Texture2D;
	MenuBtnStyle.hover.background = Resources.Load("GamePlay/home_on") as Texture2D;			
	MenuBtnStyle.active.background = Resources.Load("GamePlay/home_on") as Texture2D;		
	
	ResumeBtnStyle.normal.background = Resources.Load("GamePlay/resume_off") as Texture2D;
	ResumeBtnStyle.hover.background = Resources.Load("GamePlay/resume_on") as Texture2D;			
	ResumeBtnStyle.active.background = Resources.Load("GamePlay/resume_on") as Texture2D;
	
	MissionCompleteTex = Resources.Load("GamePlay/MissionComplete") as Texture2D;
	TapToFinishTex = Resources.Load("GamePlay/TapToFinish") as Texture2D;
	
	TransparentStyle.normal.background = Resources.Load("GamePlay/Transparent") as Texture2D;
	TransparentStyle.active.background = Resources.Load("GamePlay/Transparent") as Texture2D;

   }

   public virtual void Update () {
 		// The joystick position arrives through these PlayerPrefs keys; GetFloat returns 0 for an
 		// unset key, which reads as a centered stick.
 		moveInput = new Vector2(PlayerPrefs.GetFloat("Positionx"), PlayerPrefs.GetFloat("Positiony"));
		moveX = moveInput.x;
        moveY = moveInput.y;
	
		  // The timers start running only after the mission is complete.
		  if (MissionCompleted) {
			    MissionCmpltTimer += Time.deltaTime;
		     	TapTimer += Time.deltaTime;
		  }
   }

   public virtual void OnGUI () {
		// a == a − n holds only when n is 0, so this is true once no target objects are left. With
		// 5 targets and 2 left, it compares 5 with 3 and fails.
		if (this.HelicopterWeaponScript.No_of_Targets == this.HelicopterWeaponScript.No_of_Targets - this.HelicopterWeaponScript.TargetObjects.length) {
			
			// This unlocks the next level only if it is beyond the saved one. With 2 saved and a
			// level index of 3, 2 < 4, so 4 is stored and the MI24 key is set to 0.
			if(PlayerPrefs.GetInt("Level", +1)<Application.loadedLevel+1)
			{
				PlayerPrefs.SetInt("Level", Application.loadedLevel+1);
				if (Application.loadedLevel == 3) PlayerPrefs.SetInt(AppLevelData.MI24_LOCKED_KEY, 0);
				PlayerPrefs.Save();
			}
			// The mission's dollars go into the total that the store spends, once.
			if (!MissionCompleted) {
				// OnGUI runs several times per frame, so without the guard the mission's dollars
				// would be added again on each call.
				PlayerPrefs.SetInt("TotalDoller", PlayerPrefs.GetInt("TotalDoller") + AppLevelData.doller);
				PlayerPrefs.Save();
			}
			// This does not change gameState directly; GamePlayButtons turns it into COMPLETED, so
			// a mission finished while paused shows the result only after Resume.
			MissionCompleted = true;
		} else if (!(this.HelicopterWeaponScript.HealthValue > 0)) {
			//ADS
			if (!ShowAd) {
				ShowAd = true;
				PlayerPrefs.SetInt("finish", 1);
			}
			// The negated test also counts a NaN health as failure, and the state is set again on
			// every call while health stays at or below zero.
			gameState = GameStates.FAILED;
		}

		// Only PLAY unmutes audio and sets timeScale to 1, which is how Resume unfreezes the game,
		// since PausedDialog changes only the state.
		switch (gameState) {
			case GameStates.PLAY:
				this.audio.mute = false;
				Time.timeScale = 1;
				this.GamePlayButtons();
				break;
			case GameStates.PAUSED:
				this.audio.mute = true;
				this.PausedDialog();
				break;
			case GameStates.FAILED:
				this.audio.mute = true;
				this.FailedDialog();
				break;
			case GameStates.COMPLETED:
				this.audio.mute = true;
				this.AccomplishedDialog();
				break;
		}
   }
   
   public virtual void GamePlayButtons () {
	   // Pausing freezes physics and Update timing through timeScale 0, while OnGUI keeps running
	   // so the dialog stays usable.
	   if (GUI.Button (new Rect (w * 0.94f, h * 0.01f, w * 0.05f, w * 0.039f), string.Empty, this.PauseBtnStyle)) {
		   PlayerPrefs.SetInt("paused", 1);
          gameState =  GameStates.PAUSED;
          Time.timeScale = 0;
         }
				 
   //control
   		if(!(moveY <= 0.5f))
          {
               // Forward needs moveY above 0.5, and the torque climbs by 4 per OnGUI call while it
               // is below 40. From 0, ten calls reach 40, but a value of 38 would step to 42.
               Helicopter_Script.moveForward = true;
               if (Helicopter_Script.torqueApply < 40)
                  Helicopter_Script.torqueApply += 4;
          }
          else Helicopter_Script.moveForward = false;
			
          // Backward needs moveY below -0.5, and the torque drops by 4 while it is above -20. From
          // 0, five calls reach -20. The two thresholds do not overlap, so only one direction is
          // set at a time.
          if(!(moveY >= -0.5f))
          {
               Helicopter_Script.moveBackward = true;
               if (Helicopter_Script.torqueApply > -20)
                  Helicopter_Script.torqueApply -= 4;
          }
          else
		  		Helicopter_Script.moveBackward = false;
				// Inside ±0.5 on x both turn flags clear, which gives a dead zone around the stick
				// center.
				if(!(moveX >= -0.5f))
      			{
               			turnLeft = true;
               			turnRight = false;
      			}
				else
    			   turnLeft = false;
				
				if(!(moveX <= 0.5f))
      			{
               			turnLeft = false;
               			turnRight = true;
      			}
      			else
      			   turnRight = false;
		
		// The two flags cannot both be true, so this maps the stick to -1, 1 or 0 without a tie.
		if(this.turnLeft) turnRatio = -1;
     	 else if(this.turnRight) turnRatio = 1;
     	 else turnRatio = 0;
	   
		// RepeatButton returns true on each GUI event while it is held, so the gun and rockets are
		// called repeatedly during a press.
		if (GUI.RepeatButton (new Rect (w * 0.84f, h - w * 0.15f, w * 0.15f, w * 0.15f), string.Empty, this.GunBtnStyle)) {
			this.HelicopterWeaponScript.FireBullets();
		}
		if(GUI.RepeatButton (new Rect (w * 0.68f, h - w * 0.14f, w * 0.14f, w * 0.14f), string.Empty, this.RocketsBtnStyle)) {
		   this.HelicopterWeaponScript.FireRockets();
	   }
		if (this.HelicopterRank == 2) {
		   // The group makes the inner rects relative, so the button fills the group from (0,0)
		   // and the count label sits in its right fifth.
		   GUI.BeginGroup(this.DropBombBtnRect);
		   if (GUI.Button (new Rect (0, 0, this.DropBombBtnRect.width, this.DropBombBtnRect.height), string.Empty, this.DropBombsBtnStyle)) {
			   	this.audio.PlayOneShot(this.TargetLockedClip, 0.7f);
                	this.HelicopterWeaponScript.AlliedAttack();
		   }
			GUI.Label (new Rect (this.DropBombBtnRect.width * 0.8f, this.DropBombBtnRect.height * 0.35f, this.DropBombBtnRect.width * 0.2f, this.DropBombBtnRect.height * 0.3f), string.Empty + this.HelicopterWeaponScript.DropBombsCount);
		   GUI.EndGroup();
			
		} else if (this.HelicopterRank == 3 || this.HelicopterRank == 4) {
           GUI.BeginGroup(this.DropBombBtnRect);
           if (GUI.Button (new Rect (0, 0, this.DropBombBtnRect.width, this.DropBombBtnRect.height), string.Empty, this.DropBombsBtnStyle)) {
		   	  this.audio.PlayOneShot(this.TargetLockedClip, 0.7f);
              this.HelicopterWeaponScript.AlliedAttack();
           }
		   GUI.Label (new Rect (this.DropBombBtnRect.width * 0.8f, this.DropBombBtnRect.height * 0.35f, this.DropBombBtnRect.width * 0.2f, this.DropBombBtnRect.height * 0.3f), string.Empty + this.HelicopterWeaponScript.DropBombsCount);
		   GUI.EndGroup();
           GUI.BeginGroup(this.MissileBtnRect);
		   if (GUI.Button (new Rect (0, 0, this.MissileBtnRect.width, this.MissileBtnRect.height), string.Empty, this.MissileBtnStyle)) {
				this.HelicopterWeaponScript.FireMissile();
		   }
			GUI.Label (new Rect (this.MissileBtnRect.width * 0.8f, this.MissileBtnRect.height * 0.35f, this.MissileBtnRect.width * 0.2f, this.MissileBtnRect.height * 0.3f), string.Empty + this.HelicopterWeaponScript.GuidedMissileCount);
		    GUI.EndGroup();
		}
		// COMPLETED is reached only here, so the switch happens on the next call that draws the
		// PLAY branch.
		if (this.MissionCompleted) {
				gameState = GameStates.COMPLETED;
				PlayerPrefs.SetInt("finish", 1);
       		 }
   }
   
   public virtual void AccomplishedDialog () {
	   GUI.DrawTexture (new Rect(0,0,w,h), this.DialogBgTex);
	   GUI.BeginGroup(this.DialogBoxRect);
	   GUI.DrawTexture (new Rect(0, this.DialogBoxRect.height * 0, this.DialogBoxRect.width, this.DialogBoxRect.height), this.AccomplishedTex);
	   // Button heights use the dialog width, so each button is twice as wide as it is tall
	   // whatever the dialog's height.
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.25f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.RestartBtnStyle)) {
		   Application.LoadLevel(Application.loadedLevel);
	   }
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.53f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.MenuBtnStyle)) {
		   Time.timeScale = 1;
		   Application.LoadLevel("MainMenu");
	   }
	   GUI.EndGroup();
   }
   
   public virtual void FailedDialog () {
	   GUI.DrawTexture (new Rect(0,0,w,h), this.DialogBgTex);
	   GUI.BeginGroup(this.DialogBoxRect);
	   GUI.DrawTexture (new Rect(0, this.DialogBoxRect.height * 0, this.DialogBoxRect.width, this.DialogBoxRect.height), this.FailedTex);
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.25f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.RestartBtnStyle)) {
		   Application.LoadLevel(Application.loadedLevel);
		   Time.timeScale = 1;
	   }
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.53f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.MenuBtnStyle)) {
		   Application.LoadLevel("MainMenu");
		   Time.timeScale = 1;
	   }
	   GUI.EndGroup();
   }
   
   public virtual void PausedDialog () {
	   GUI.DrawTexture (new Rect(0,0,w,h), this.DialogBgTex);
	   GUI.BeginGroup(this.DialogBoxRect);
	   GUI.DrawTexture (new Rect(0, this.DialogBoxRect.height * 0, this.DialogBoxRect.width, this.DialogBoxRect.height), this.PausedTex);
	   // Resume only sets PLAY; the PLAY branch of OnGUI restores timeScale on the next call, and
	   // Restart relies on Start to do the same.
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.13f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.ResumeBtnStyle)) {
		   gameState = GameStates.PLAY;
	   }
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.41f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.RestartBtnStyle)) {
		   Application.LoadLevel(Application.loadedLevel);
	   }
	   if (GUI.Button (new Rect (this.DialogBoxRect.width * 0.68f, this.DialogBoxRect.height * 0.5f, this.DialogBoxRect.width * 0.2f, this.DialogBoxRect.width * 0.1f), string.Empty, this.MenuBtnStyle)) {
		   Time.timeScale = 1;
		   Application.LoadLevel("MainMenu");
	   }
	   GUI.EndGroup();
   }
}
