/*
 * Shows an eight-tile level-select screen over a title strip and frame, with a back button to
 * MainMenu. Start caches the screen size, computes the menu, title and frame rectangles and loads
 * their textures from Resources; OnGUI draws them and then each tile through DrawLevelButton. A
 * tile is unlocked when the saved "Level" value, defaulting to 1, is at least its number.
 */
using UnityEngine;

public class SelectionMenuScript1 : MonoBehaviour {


	public 	GUITexture BackgroundGUITex;
	Texture2D TitleTex,FrameTex,LevelActiveTex,LockTex;
	public Texture2D[] LevelTexArr;
	public GUIStyle LevelBtnsGUIStyle,BackBtnGUIStyle,TextGUIStyle ;
	Texture2D LoadingTex;
	bool DrawHover;
	Vector2 TouchPos; 
	float w,h;
	Rect menuRect,TitleRect,FrameRect ;
	bool showLoading;
	
	
	public void Start ()
	{
		w = Screen.width;
		h = Screen.height;
		showLoading = false;
		
		BackgroundGUITex.pixelInset = new Rect(0,0,w,h);
		
		menuRect = new Rect(w*0.05f,h*0.5f-h*0.4f,w*0.9f,h*0.8f);
		// The title strip spans the menu width at 4.8% of it in height, and the frame starts 10%
		// down the menu.
		TitleRect = new Rect(0,0,menuRect.width,menuRect.width*0.048f);
		FrameRect = new Rect(0,menuRect.height*0.1f,menuRect.width,menuRect.width*0.6f);
		
		TitleTex = (Texture2D) Resources.Load("SelectionMenu/TitleFrame");
		FrameTex = (Texture2D) Resources.Load("SelectionMenu/dialog");
		LevelActiveTex = (Texture2D) Resources.Load("SelectionMenu/hover");
		LockTex = (Texture2D) Resources.Load("SelectionMenu/lock");
		
		BackBtnGUIStyle.normal.background = (Texture2D) Resources.Load("SelectionMenu/back_off");
		BackBtnGUIStyle.hover.background = (Texture2D) Resources.Load("SelectionMenu/back_on");
		BackBtnGUIStyle.active.background = (Texture2D) Resources.Load("SelectionMenu/back_on");
		
		LoadingTex = (Texture2D) Resources.Load("SelectionMenu/Loading");
		
	}


	public void OnGUI (){

		if(Input.GetMouseButton (0)) {
			DrawHover = true;
			TouchPos = new Vector2(Input.mousePosition.x - menuRect.x, h - Input.mousePosition.y - menuRect.y);
		}
		else DrawHover = false;

		if(GUI.Button(new Rect(w*0.01f,w*0.01f,w*0.1f,w*0.038f),"",BackBtnGUIStyle))
			Application.LoadLevel("MainMenu");
			
		GUI.BeginGroup(menuRect);

		// The title and frame are drawn first so the tiles paint over them.
		GUI.DrawTexture(TitleRect,TitleTex);
		GUI.DrawTexture(FrameRect,FrameTex);
		
			// Two rows of four tiles, where x and y are fractions of the menu size.
			DrawLevelButton(1,0.045f,0.23f);
			DrawLevelButton(2,0.28f,0.23f);
			DrawLevelButton(3,0.515f,0.23f);
			DrawLevelButton(4,0.75f,0.23f);
			DrawLevelButton(5,0.045f,0.6f);
			DrawLevelButton(6,0.28f,0.6f);
			DrawLevelButton(7,0.515f,0.6f);
			DrawLevelButton(8,0.75f,0.6f);
	
		GUI.EndGroup();
			
		if(showLoading)
			GUI.DrawTexture(new Rect(w*0.69f,h-h*0.06f,w*0.27f,h*0.03f),LoadingTex);		
	}
	


	public void  DrawLevelButton (int level,float x,float y){
	

		// Tile size scales with menu width only; level 5 in a 900x480 menu gives (40.5, 288, 189,
		// 135).
		Rect BtnRect  = new Rect(x*menuRect.width,y*menuRect.height,menuRect.width*0.21f ,menuRect.width*0.15f);
		bool isLocked=false;

		// The level number doubles as the index into LevelTexArr (level-1), so eight entries are
		// needed.
		if(PlayerPrefs.GetInt("Level",1) >= level)
			isLocked=false;
		else isLocked  = true;

		TextGUIStyle.fontSize = AppLevelData.GetFontSize(32);
		if(!isLocked){
			LevelBtnsGUIStyle.normal.background=LevelTexArr[level-1];

			// A click on an unlocked tile loads the scene whose build index equals the level
			// number.
			if(GUI.Button(BtnRect,"",LevelBtnsGUIStyle)){
				showLoading = true;
				Application.LoadLevel (level);
			}
			
			// Both BtnRect and TouchPos are menu-local here, so no conversion is needed.
			if(DrawHover && BtnRect.Contains(TouchPos))
				GUI.DrawTexture(BtnRect,LevelActiveTex);
			
			GUI.BeginGroup(BtnRect);
			
			// Label coordinates are tile-local because of the enclosing group: 13% across and 80%
			// down.
			GUI.Label(new Rect(BtnRect.width*0.13f,BtnRect.height*0.8f,BtnRect.width,BtnRect.height*0.2f),"Mission - "+level,TextGUIStyle);

			GUI.EndGroup();
			
			
		}	
		else 
			
		{
			LevelBtnsGUIStyle.normal.background=LevelTexArr[level-1];
			
			GUI.DrawTexture(BtnRect,LevelTexArr[level-1]);
			if(DrawHover && BtnRect.Contains(TouchPos))
				GUI.DrawTexture(BtnRect,LevelActiveTex);
			
			GUI.BeginGroup(BtnRect);
			GUI.Label(new Rect(BtnRect.width*0.13f,BtnRect.height*0.8f,BtnRect.width,BtnRect.height*0.2f),"Mission - "+level,TextGUIStyle);
			
			GUI.EndGroup();
			
			// The lock sits at a fixed offset from the tile and is a square of 8% of menu width;
			// for level 5 above it lands at (97.2, 312, 72, 72).
			GUI.DrawTexture(new Rect((x+0.063f)*menuRect.width,(y+0.05f)*menuRect.height,menuRect.width*0.08f ,menuRect.width*0.08f),LockTex);
			
		}

	}
			
}
