/*
 * Runs the player helicopter's weapons, damage and on-screen HUD. Update polls keys and the static
 * fireBullets and fireRockets flags to fire bullets and rockets, each limited by its own timer,
 * and guided missiles, limited by a remaining count. It also raycasts from raycastTransform to
 * place the gun crosshair. Every CrossHairTimerDelay seconds it starts UpdateCrosshair, which
 * prunes the tagged target list, picks the target nearest the crosshair on screen and tests
 * whether terrain hides it. OnCollisionEnter lowers HealthValue according to the name of what hit
 * it. OnGUI draws the health dots, target and money counts, the crosshair, and, for rank 2 or
 * higher, a lock marker that grows as the target nears the crosshair.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Helicopter_Weapon_Script : MonoBehaviour {
	
	private Transform mTransform;
	
	public GameObject gun_Emitter_Object_Right;
	public GameObject gun_Emitter_Object_Left;
	public GameObject GunRaycast;
	public GameObject bullet_Impact_Prefab;

	public float weapon_Fire_Delay;
	private float weapon_Fire_Timer;
	
	public float Bomb_Fire_Delay = 0.1f;
	public float Bomb_Fire_Timer;
	
	public GameObject RightMissileTube;
	public GameObject LeftMissileTube;
	public Transform RightWeapon;
	public Transform LeftWeapon;
	/// <summary>
	/// Missile launches alternate between the two tubes.
	/// </summary>
	public bool isRightMissileTube=true;
	public GameObject MissilePrefab;
	public GameObject RocketPrefab;
	public GameObject BulletPrefab;
	public GameObject Missile;
	
	public int LifeTimeBullet=6;
	public GameObject AlliedJetFighter_Prefab;
	public Transform JetFighter_Position;

	float w,h;
	Texture2D CrossHairTex;
	public Vector3 CrossHairTargetPos;
	Vector3 CrossHairPos;
	
	
	Texture2D MissileCrossHairTex;
	Vector3 MissileCrossHairPos;

	[System.NonSerialized]
	public static Transform target;
	float targetDistance;
	/// <summary>
	/// Compared with targetDistance, a screen-pixel distance, so the lock marker appears only
	/// within 4000 pixels of the crosshair.
	/// </summary>
	float minTargetDistance=4000;


	
	Camera mCamera;
	public UnityScript.Lang.Array TargetObjects;

	
	float CrossHairTimer,CrossHairTimerDelay=0.01f;
	bool TargetVisible;
	
	public int No_of_Targets;
	
	public int DropBombsCount=3;
	public int GuidedMissileCount=3;
	
	public Transform targetTransform;
	
	public Transform raycastTransform;
	
	Texture2D HealthBarTex;
	Texture2D HealthBarDotTex;
	public float HealthValue=100;
	
	public GUIStyle TextGUISTyle;
	[System.NonSerialized]
	public static bool fireBullets;
	[System.NonSerialized]
	public static bool fireRockets;
	int HelicopterRank;
	public virtual void  Awake (){
		mTransform = transform ;
		
		AppLevelData.GetInstance();


	}
	
	public virtual void Start (){
		AppLevelData.doller=0;
		TextGUISTyle.font = Resources.Load("Station_232") as Font;
		weapon_Fire_Delay = 0.1f;
		Bomb_Fire_Delay = 0.3f;
		// Rank of the selected helicopter; OnGUI draws the lock marker only for rank 2 and above.
		HelicopterRank = (int)AppLevelData.HelicoptersRank[AppLevelData.PlayerHelicopter];

		w=Screen.width;
		h=Screen.height;
		
		CrossHairTex = (Texture2D)Resources.Load("TargetPoint");

		MissileCrossHairTex = (Texture2D)Resources.Load("TargetLockedPoint");
		
		HealthBarTex= (Texture2D)Resources.Load("GamePlay/HealthBar");
		HealthBarDotTex= (Texture2D)Resources.Load("GamePlay/HealthDot");
		mCamera= GameObject.Find("main_Camera").camera;
		
		GetTargetObjects();

	}
	
	public virtual void Update (){


		// The emitters are switched off every frame, and FireBullets turns them on only in a frame
		// that fires, so each shot gives one flash.
		gun_Emitter_Object_Right.particleEmitter.emit=false;
		gun_Emitter_Object_Left.particleEmitter.emit=false;
		
		weapon_Fire_Timer += Time.deltaTime;
		// One missile a press of F, as the missile button gives; GuidedMissileCount is the limit.
		if(Input.GetKeyDown(KeyCode.F))
		FireMissile();
		
		Bomb_Fire_Timer += Time.deltaTime;
		// A held key or a set flag fires repeatedly, one pair per Bomb_Fire_Delay, which Start
		// sets to 0.3 s.
		if(Input.GetKey(KeyCode.B) || fireRockets)
			FireRockets();
		if(Input.GetKey(KeyCode.V) || fireBullets)
			FireBullets();

		if(CrossHairTimer>=CrossHairTimerDelay){
			
			CrossHairTimer=0;
			StartCoroutine("UpdateCrosshair");
		}
		
		CrossHairTimer+=Time.deltaTime;
		
		
		RaycastHit hit = new RaycastHit();
		// On a miss, CrossHairTargetPos keeps the last hit point, so the crosshair stays there.
		if(Physics.Raycast(raycastTransform.position, raycastTransform.forward, out hit))
			CrossHairTargetPos= hit.point;
		// Screen points have their origin at the bottom left; OnGUI flips y with h - y.
		CrossHairPos=mCamera.WorldToScreenPoint(CrossHairTargetPos);
		
	}
	public virtual void  GetTargetObjects (){
		TargetObjects = new UnityScript.Lang.Array();
		
		foreach(GameObject target in GameObject.FindGameObjectsWithTag("target"))
			TargetObjects.push(target);
		// No_of_Targets keeps the starting count, so OnGUI can show destroyed targets as this
		// count minus the live count.
		No_of_Targets=TargetObjects.length;
		
	}
	
	public virtual void  UpdateTargetObjects (){
		
		// RemoveAt shifts later items down, so i steps back to test the item that moved into its
		// place. The null test goes first and through GameObject, which is null once destroyed.
		for( int  i = 0;i < TargetObjects.length; i++ ){
			
			// A target retagged Finish also leaves the list, and so counts as destroyed in OnGUI.
			if((TargetObjects[i] as GameObject)== null || (TargetObjects[i] as GameObject).CompareTag("Finish")){
				TargetObjects.RemoveAt(i);
				i--;
			}
		}
	}
	
	
	public virtual IEnumerator UpdateCrosshair (){
		Vector2 Pos = new Vector2(CrossHairPos.x,h-CrossHairPos.y);

		int selectedIndex=0;
		// Destroyed targets leave the list before the pass, so none of them is read below.
		UpdateTargetObjects();
		// One bubble pass: whenever the earlier target of a pair is closer to the crosshair, it
		// swaps forward, so the closest target ends at the last index, where selectedIndex points.
		// For example, distances [50,10,30] become [50,30,10]. With one target the loop is skipped
		// and index 0 is used.
		for( int  i= 0;i < TargetObjects.length-1; i++ ){
			GameObject target1 = TargetObjects[i] as GameObject;
			GameObject target2 = TargetObjects[i+1] as GameObject;
			
			// The list was pruned above, so both are live here in the same frame.
			if(target1==null || target2==null)
				UpdateTargetObjects();
			
			Vector3 tmpPos1 = mCamera.WorldToScreenPoint(target1.transform.position);
			Vector2 Pos1 = new Vector2(tmpPos1.x,h-tmpPos1.y);
			float CDis1 = Vector2.Distance(Pos,Pos1);
			
			Vector3 tmpPos2 = mCamera.WorldToScreenPoint(target2.transform.position);

			Vector2 Pos2 = new Vector2(tmpPos2.x,h-tmpPos2.y);
			float CDis2 = Vector2.Distance(Pos,Pos2);
			
			if(CDis1<CDis2 ){
				// targetDistance holds a screen-pixel distance, not a world distance. The selected
				// target's own distance is set again after the pass.
				targetDistance=CDis1;


				selectedIndex=i+1;
				TargetObjects[i+1]=target1;
				TargetObjects[i]=target2;
			}
			else
				selectedIndex=i+1;
		}
		// With an empty list, target keeps its previous value and the lock marker is hidden.
		if(TargetObjects.length>0){
			target=(TargetObjects[selectedIndex] as GameObject).transform;
		
			MissileCrossHairPos = mCamera.WorldToScreenPoint(target.position);
			targetDistance=Vector2.Distance(Pos,new Vector2(MissileCrossHairPos.x,h-MissileCrossHairPos.y));
		RaycastHit hitInfo = new RaycastHit();
		Debug.DrawLine(mCamera.transform.position, target.position);
		// Only terrain blocks sight; a linecast that hits any other collider, or nothing, counts
		// as visible.
		if(Physics.Linecast(mCamera.transform.position, target.position, out hitInfo)){
				if(hitInfo.collider.tag.Equals("Terrain"))
					TargetVisible=false;
				else
					TargetVisible=true;
		}
		else
			TargetVisible=true;	
		}
		else
			TargetVisible=false;
		
		// The whole pass runs in the frame StartCoroutine is called; this yield only ends the
		// coroutine.
		yield return null;
	}
	
	public virtual void  FireMissile (){
		
		// The else below pairs with the inner if, so with no missiles left neither tube fires.
		if(GuidedMissileCount>0 )
		if(isRightMissileTube){
			GuidedMissileCount--;
			RightMissileTube.audio.Play();
			isRightMissileTube = false;
			Missile = (GameObject) Instantiate(MissilePrefab,RightMissileTube.transform.position, mTransform.rotation);
		}
		else{
			GuidedMissileCount--;
			LeftMissileTube.audio.Play();
			isRightMissileTube = true;
			Missile = (GameObject) Instantiate(MissilePrefab,LeftMissileTube.transform.position, mTransform.rotation);
		}
	}
	public virtual void  FireBullets (){
		
		// weapon_Fire_Timer grows in Update and is reset here, so a held key fires one pair every
		// 0.1 s.
		if(weapon_Fire_Timer >= weapon_Fire_Delay){
			
			weapon_Fire_Timer = 0;
			
			gun_Emitter_Object_Right.audio.Play();

			
			gun_Emitter_Object_Right.particleEmitter.emit=true;
			gun_Emitter_Object_Left.particleEmitter.emit=true;
			// Bullets take the rotation of the same ray that places the crosshair.
			Quaternion rotation = raycastTransform.rotation;
			Instantiate(BulletPrefab, gun_Emitter_Object_Right.transform.position, rotation);
			Instantiate(BulletPrefab, gun_Emitter_Object_Left.transform.position, rotation);
		}
	}
	public virtual void  FireRockets (){
		
		if(Bomb_Fire_Timer >= Bomb_Fire_Delay){
			Bomb_Fire_Timer = 0;
			Quaternion rotation = mTransform.rotation * Quaternion.Euler(0, 90, 0);
			RightWeapon.audio.Play();
			LeftWeapon.audio.Play();
			
			Instantiate(RocketPrefab, RightWeapon.position, rotation) ;
			Instantiate(RocketPrefab, LeftWeapon.position, rotation) ;
		}
	}
	public virtual void  AlliedAttack (){
		if(DropBombsCount>0)
		{
		DropBombsCount--;
		Instantiate (AlliedJetFighter_Prefab, JetFighter_Position.position,  Quaternion.identity);
		}
	}

	public virtual void  OnCollisionEnter (Collision collision){
		// Damage is chosen by the exact name of a spawned clone, with a substring match for
		// cliffs. Only a cliff hit also zeroes torqueApply, so the next step with no direction
		// flag sets velocity to 0.
		if( (collision.gameObject.name).Equals("MissilePrefab(Clone)"))
		HealthValue-=10;
		else 
		if( (collision.gameObject.name).Equals("GuideMissilePrefab(Clone)"))
				HealthValue-=5;
		else if( (collision.gameObject.name).Equals("RocketPrefab(Clone)"))
				HealthValue-=5;
		else if( (collision.gameObject.name).Equals("Rifle_Bullet(Clone)"))
				HealthValue-=3;
		else if( (collision.gameObject.name).Contains("TI_Cliff")){
			HealthValue-=10;
			Helicopter_Script.torqueApply=0;}
	}
	public virtual void  OnGUI (){
		Rect Container = new Rect((w*0.77f), (h*0.025f), (w*0.18f), (w*0.02f));
		GUI.BeginGroup(Container);
		float c=Container.width;
		float d=Container.height;
		GUI.DrawTexture(new Rect(0, 0, c*0.96f, d), HealthBarTex);
		// Ten dots, one per 10 health: HealthValue 45 passes the >0 to >40 tests and shows five.
		if(HealthValue>0)
			GUI.DrawTexture(new Rect(c*0.1f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>10)
		GUI.DrawTexture(new Rect(c*0.18f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>20)
		GUI.DrawTexture(new Rect(c*0.26f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>30)
		GUI.DrawTexture(new Rect(c*0.34f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>40)
		GUI.DrawTexture(new Rect(c*0.42f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>50)
		GUI.DrawTexture(new Rect(c*0.5f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>60)
		GUI.DrawTexture(new Rect(c*0.58f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>70)
		GUI.DrawTexture(new Rect(c*0.66f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>80)
		GUI.DrawTexture(new Rect(c*0.74f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		if(HealthValue>90)
		GUI.DrawTexture(new Rect(c*0.82f, d*0.36f, c*0.07f, c*0.03f), HealthBarDotTex);
		GUI.EndGroup();
		
		TextGUISTyle.fontSize = AppLevelData.GetFontSize (40);
		TextGUISTyle.normal.textColor = Color.white;

		// Shows destroyed and total targets; for example, 10 targets at start with 7 left reads
		// (3-10).
		GUI.Label(new Rect(w*0.79f,  h*0.07f, w*0.18f, w*0.02f),"Targets ("+(No_of_Targets-TargetObjects.length)+"-"+No_of_Targets+")",TextGUISTyle);
		GUI.Label(new Rect(w*0.805f,  h*0.1f, w*0.18f, w*0.02f),"Doller $"+AppLevelData.doller,TextGUISTyle);

		GUI.DrawTexture(new Rect(CrossHairPos.x - (Screen.width * 0.05f * 0.5f),h-CrossHairPos.y +(h*0)-(Screen.width * 0.05f * 0.5f), (Screen.width * 0.05f), (Screen.width * 0.05f)), CrossHairTex);
		if(TargetVisible){
			if(targetDistance<=minTargetDistance ){
				if(HelicopterRank>=2)
				{
				// Marker size falls linearly with pixel distance: 0.05 of screen width at 0 px,
				// 0.025 at 2000 px and 0 at 4000 px.
				float distance = (100/minTargetDistance)*targetDistance;
				float lockSize = (100-distance)*0.0005f;
			GUI.DrawTexture(new Rect(MissileCrossHairPos.x - (Screen.width * lockSize * 0.5f),Screen.height - MissileCrossHairPos.y - (Screen.width * lockSize * 0.5f),(Screen.width * lockSize), (Screen.width * lockSize)), MissileCrossHairTex);
			}
			}
		}

	}
}
