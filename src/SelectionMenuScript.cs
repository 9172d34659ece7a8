/*
 * Shows a four-tile level-select screen with a back button to MainMenu and a loading strip. Start
 * caches the screen size, lays out the menu, loads textures from Resources and fills the
 * screen-space hit and lock rectangles. OnGUI then reads the held press each frame and draws every
 * tile through DrawLevelButton. A tile is unlocked when the saved "Level" value is at least its
 * number, and holding a press on it loads that build index.
 */
using UnityEngine;

public class SelectionMenuScript : MonoBehaviour {
	
	public GUITexture BackgroundGUITex;
	Texture2D TitleTex,FrameTex,LevelActiveTex,LockTex;
	public Texture2D[] LevelTexArr;
	public Texture2D[] LevelHoverTexArr;
	public GUIStyle LevelBtnsGUIStyle,BackBtnGUIStyle,TextGUIStyle;
	bool DrawHover;
	Vector2 TouchPos;
	public Rect[] BtnRects;
	public Rect[] LockRects;
	Texture2D LoadingTex;
	float w,h;
	Rect menuRect,TitleRect,FrameRect ;
	bool showLoading;
	
	public void  Start (){
		AdsManager.ShowBanner();
		w = Screen.width;
		h = Screen.height;
		showLoading = false;
		
		BackgroundGUITex.pixelInset = new Rect(0,0,w,h);
		
		// The menu takes the central 90% of width and 80% of height, starting 10% down; with
		// w=1000 and h=600 it is (50, 60, 900, 480).
		menuRect = new Rect(w*0.05f,h*0.5f-h*0.4f,w*0.9f,h*0.8f);
		TitleRect = new Rect(0,0,menuRect.width,menuRect.width*0.048f);
		FrameRect = new Rect(0,menuRect.height*0.1f,menuRect.width,menuRect.width*0.6f);
		
		TitleTex = (Texture2D) Resources.Load("SelectionMenu/mission-strip");
		FrameTex = (Texture2D) Resources.Load("SelectionMenu/dialog");
		LevelActiveTex = (Texture2D) Resources.Load("SelectionMenu/hover");
		LockTex = (Texture2D) Resources.Load("SelectionMenu/lock");
		
		BackBtnGUIStyle.normal.background = (Texture2D) Resources.Load("SelectionMenu/back_off");
		BackBtnGUIStyle.hover.background = (Texture2D) Resources.Load("SelectionMenu/back_on");
		BackBtnGUIStyle.active.background = (Texture2D) Resources.Load("SelectionMenu/back_on");
		
		LoadingTex = (Texture2D) Resources.Load("SelectionMenu/Loading");
		
		// Screen-space hit boxes indexed by level-1; with w=1000 and h=600, entry 0 is (86, 234,
		// 250, 107.5), and entries 4 to 7 are narrower at 15% of width.
		BtnRects = new Rect[8];
		
		BtnRects[0] = new Rect(w*0.036f + w*0.05f, h*0.39f,w*0.25f,w*0.25f*0.43f);
		BtnRects[1] = new Rect(w*0.664f ,h*0.39f,w*0.25f,w*0.25f*0.43f);
		BtnRects[2] = new Rect(w*0.036f + w*0.05f,h*0.633f,w*0.25f,w*0.25f*0.43f);
		BtnRects[3] = new Rect(w*0.664f ,h*0.633f,w*0.25f,w*0.25f*0.43f);
		
		BtnRects[4] = new Rect(w*0.036f + w*0.05f, h*0.633f,w*0.15f,w*0.15f*0.43f);
		BtnRects[5] = new Rect(w*0.281f + w*0.05f ,h*0.61f,w*0.15f,w*0.15f*0.43f);
		BtnRects[6] = new Rect(w*0.526f + w*0.05f,h*0.61f,w*0.15f,w*0.15f*0.43f);
		BtnRects[7] = new Rect(w*0.77f + w*0.05f,h*0.61f,w*0.15f,w*0.15f*0.43f);

		// Lock positions indexed by level-1; they are drawn inside the menu group, so on screen
		// they end up offset by the menu's origin.
		LockRects = new Rect[8];
		
		LockRects[0] = new Rect(w*0.09f , h*0.34f, w*0.06f, h*0.12f);
		LockRects[1] = new Rect(w*0.704f, h*0.34f, w*0.06f, h*0.12f);
		LockRects[2] = new Rect(w*0.130f , h*0.54f, w*0.06f, h*0.12f);
		LockRects[3] = new Rect(w*0.704f, h*0.54f, w*0.06f, h*0.12f);
		
		LockRects[4] = new Rect(w*0.09f , h*0.55f, w*0.06f, h*0.12f);
		LockRects[5] = new Rect(w*0.33f, h*0.55f, w*0.06f, h*0.12f);
		LockRects[6] = new Rect(w*0.52f , h*0.55f, w*0.06f, h*0.12f);
		LockRects[7] = new Rect(w*0.75f, h*0.55f, w*0.06f, h*0.12f);
		
	}
	
	public void  OnGUI (){
		
		// Input.mousePosition counts y up from the bottom, while GUI counts down from the top, so
		// y is flipped with h and both axes are made menu-local; mouse (100, 500) with h=600 and
		// the menu above gives (50, 40).
		if(Input.GetMouseButton (0)) {
			DrawHover = true;
			TouchPos = new Vector2(Input.mousePosition.x - menuRect.x, h - Input.mousePosition.y - menuRect.y);
		}
		else DrawHover = false;
		
		// The back button's size and top offset scale with width only, so its aspect stays fixed.
		if(GUI.Button(new Rect(w*0.02f,w*0,w*0.15f,w*0.0765f),"",BackBtnGUIStyle))
			Application.LoadLevel("MainMenu");
		
		GUI.BeginGroup(menuRect);
		
		DrawLevelButton(1,0.036f,0.39f);
		DrawLevelButton(2,0.664f,0.39f);
		DrawLevelButton(3,0.036f,0.655f);
		DrawLevelButton(4,0.664f,0.655f);
		
		GUI.EndGroup();
		
		if(showLoading)
			GUI.DrawTexture(new Rect(w*0.69f,0,w*0.27f,h*0.03f),LoadingTex);
		
	}
	
	public void DrawLevelButton (int level, float x, float y){
		
		// The tile is placed by fractions of the menu and keeps a 0.412 aspect; level 2 in a
		// 900x480 menu gives (597.1, 187.2, 270, 111.24).
		Rect BtnRect  = new Rect(x*menuRect.width -0.5f,y*menuRect.height,menuRect.width*0.3f ,menuRect.width*0.3f*0.412f);
		bool isLocked=false;

		// The saved level defaults to 1, so on a first run only level 1 is open.
		if(PlayerPrefs.GetInt("Level",1)>=level)
			isLocked=false;
		else isLocked  = true;
		
		
		TextGUIStyle.fontSize = AppLevelData.GetFontSize(32);

		if(!isLocked)
		{
			// Textures are indexed by level-1, so LevelTexArr and LevelHoverTexArr need at least
			// four entries.
			LevelBtnsGUIStyle.normal.background=LevelTexArr[level-1];

			GUI.DrawTexture(BtnRect,LevelTexArr[level-1]);

			// The hit test uses BtnRects, not the drawn BtnRect, so the menu-local touch point is
			// moved back to the screen. A load starts while the touch is held, without waiting for
			// release.
			if(DrawHover && BtnRects[level-1].Contains(new Vector2(TouchPos.x+menuRect.x,TouchPos.y+menuRect.y)))
			{
				GUI.DrawTexture(BtnRect,LevelHoverTexArr[level-1]);
				// This is set before the load call so the loading strip draws on the frames before
				// the scene switches.
				showLoading = true;
				Application.LoadLevel (level);
				
			}
			
			GUI.BeginGroup(BtnRect);
			
			GUI.EndGroup();
			
		}
		
		else 
			
		{
			LevelBtnsGUIStyle.normal.background=LevelTexArr[level-1];
			
			GUI.DrawTexture(BtnRect,LevelTexArr[level-1]);
			if(DrawHover && BtnRects[level-1].Contains(new Vector2(TouchPos.x+menuRect.x,TouchPos.y+menuRect.y)))
				GUI.DrawTexture(BtnRect,LevelHoverTexArr[level-1]);
			
			GUI.BeginGroup(BtnRect);
			
			GUI.EndGroup();
			
			GUI.DrawTexture(LockRects[level-1],LockTex);
		}
		
		
	}
	
}
