// The game's scenes as the host builds them: plain objects carrying the game's own scripts, wired
// as those scripts expect (names, tags, parts, prefabs). Scene data only; no script is written here.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each scene that uses ships creates one object per name, in this order.
	/// </summary>
	public static readonly string[] Ships = { "Steregushchiy", "Huitfeldt", "Hamina", "BattleShip" };

	/// <summary>The names that DestroyObjects_Script pays for, one target each.</summary>
	public static readonly string[] Targets = { "Barrel", "BarrelM", "Crate", "Hangar", "Large_Tent", "Military_tent", "Oil_Tank",
		"Radar_booth", "Sandbag", "Tank_CV", "Tank_ML", "Tank_N1", "Tank_APC", "TG", "Transport_Chopper", "Watchtower", "Water_Tower", "Wooden_Tower" };

	/// <summary>
	/// Build index 0 is the main menu, 1 to 8 all build the same mission scene, 9 and 10 are the
	/// two selection menus and 11 is the helicopter test.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("MainMenu", 0, MainMenu);
		for (int n = 1; n <= 8; n++) Host.RegisterScene("Mission" + n, n, Mission);
		Host.RegisterScene("SelectionMenu", 9, () => Selection(false));
		Host.RegisterScene("SelectionMenu1", 10, () => Selection(true));
		Host.RegisterScene("HelicopterTest", 11, HelicopterTest);
	}

	/// <summary>
	/// The position is in world space; under a parent, the Transform turns it into a local offset.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, string tag = "Untagged", GameObject parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>A visible solid: a renderer and a box collider.</summary>
	static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		var go = Obj(name, position, tag);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject Prefab(string name) { return Host.Prefab(new GameObject(name)); }
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void MainMenu()
	{
		var menu = Obj("MainMenuManager", Vector3.zero);
		menu.AddComponent<AudioSource>();
		var manager = menu.AddComponent<MainMenuManager>();
		manager.ClickSound = Clip("click");
		manager.TitleTex = Tex("MainMenu/title");
		// One bare object per ship, in Ships order, for the menu script to switch between.
		manager.Arr_Helicopters = Ships.Select(s => Obj(s, Vector3.zero)).ToArray();
	}

	/// <summary>
	/// When eight is true, SelectionMenuScript1 is used and gets no hover textures. The other
	/// variant takes a hover texture for each of the eight levels.
	/// </summary>
	static void Selection(bool eight)
	{
		var menu = Obj("SelectionMenu", Vector3.zero);
		var background = menu.AddComponent<GUITexture>();
		var levels = Enumerable.Range(1, 8).Select(n => Tex("SelectionMenu/level" + n)).ToArray();
		if (eight)
		{
			var script = menu.AddComponent<SelectionMenuScript1>();
			script.BackgroundGUITex = background;
			script.LevelTexArr = levels;
		}
		else
		{
			var script = menu.AddComponent<SelectionMenuScript>();
			script.BackgroundGUITex = background;
			script.LevelTexArr = levels;
			script.LevelHoverTexArr = Enumerable.Range(1, 8).Select(n => Tex("SelectionMenu/level" + n + "_hover")).ToArray();
		}
		foreach (var ship in Ships) Obj(ship, Vector3.zero).AddComponent<F16_Store_Script>();
	}

	static void HelicopterTest()
	{
		// A box 10 units thick centered at y = -5 spans -10 to 0, so its top face is the ground
		// plane at y = 0.
		Box("Ground", new Vector3(0, -5, 0), new Vector3(10000, 10, 10000), "Terrain");
		var craft = Obj("Helicopter", new Vector3(0, 10, 0));
		var control = craft.AddComponent<HelicopterControlScript>();
		control.main_Rotor_GameObject = Obj("MainRotor", new Vector3(0, 12, 0), parent: craft);
		control.tail_Rotor_GameObject = Obj("TailRotor", new Vector3(0, 11, -6), parent: craft);
	}

	/// <summary>A homing or ballistic enemy projectile; its name is what the player's damage table reads.</summary>
	static GameObject Projectile<T>(string name, GameObject explosion) where T : MonoBehaviour, new()
	{
		var p = Prefab(name);
		// Only the MissileProjectile shell falls under gravity; the other three projectile types
		// fly without it.
		p.AddComponent<Rigidbody>().useGravity = typeof(T) == typeof(MissileProjectile);
		p.AddComponent<BoxCollider>();
		var smoke = p.AddComponent<ParticleSystem>();
		var script = p.AddComponent<T>();
		// The four script types share no base with these fields, so they are set by name through
		// reflection. A public field the type lacks is skipped, and each clip field gets a new
		// clip named after the field.
		foreach (var f in new[] { "smokePrefab", "missileClip", "explosionClip", "explosion_Prefab" })
		{
			var field = typeof(T).GetField(f);
			if (field != null) field.SetValue(script, f == "smokePrefab" ? smoke : f == "explosion_Prefab" ? explosion : (object)Clip(f));
		}
		return p;
	}

	static void Mission()
	{
		// These prefabs are built again on every mission load. RocketProjectile,
		// HomingMissilePrefab and AlliedJet get no components here.
		var explosion = Prefab("Explosion");
		var bullet = Prefab("Bullet");
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		bullet.AddComponent<BulletProjectile>();
		var rocket = Prefab("RocketProjectile");
		var missile = Prefab("HomingMissilePrefab");
		var jet = Prefab("AlliedJet");

		Box("Ground", new Vector3(0, -5, 0), new Vector3(10000, 10, 10000), "Terrain");
		var center = Obj("Center", new Vector3(0, 30, 0));
		var fence = Obj("BlockingFence", new Vector3(0, 30, 0));
		// The fence keeps a renderer, but it is disabled, so it is never drawn.
		fence.AddComponent<Renderer>().enabled = false;
		var camera = Obj("main_Camera", new Vector3(0, 30, 0));
		var cam = camera.AddComponent<Camera>();
		var follow = camera.AddComponent<FollowTransform>();
		follow.faceForward = true;
		Obj("AlliedBase", new Vector3(60, 0, 160), "Allied");

		// All four ships are built at the same spot with full weapon rigs. Only the one named by
		// AppLevelData.PlayerHelicopter is then followed by the camera and given sound and the
		// GUI.
		foreach (var name in Ships)
		{
			var ship = Box(name, new Vector3(0, 30, 0), new Vector3(8, 6, 30), "Player");
			var body = ship.AddComponent<Rigidbody>();
			// Freezing Y holds each ship at height 30, so it moves only horizontally.
			body.constraints = RigidbodyConstraints.FreezePositionY;
			body.mass = 1000;
			body.angularDrag = 5;
			var move = ship.AddComponent<Helicopter_Script>();
			move.main_Rotor_GameObject = Obj("MainRotor", new Vector3(0, 34, 0), parent: ship);
			move.tail_Rotor_GameObject = Obj("TailRotor", new Vector3(0, 33, -14), parent: ship);
			move.mCamera = cam;
			move.CenterPosition = center.transform;
			move.BlockingFence = fence.transform;
			var weapons = ship.AddComponent<Helicopter_Weapon_Script>();
			// Each array element assigns a weapon field and yields the new object, so one loop
			// gives both guns their emitter and audio source.
			foreach (var gun in new[] { weapons.gun_Emitter_Object_Right = Obj("GunRight", new Vector3(2, 30, 16), parent: ship),
				weapons.gun_Emitter_Object_Left = Obj("GunLeft", new Vector3(-2, 30, 16), parent: ship) })
			{
				gun.AddComponent<ParticleEmitter>();
				gun.AddComponent<AudioSource>();
			}
			var sight = Obj("GunRaycast", new Vector3(0, 30, 16), parent: ship);
			// A pitch of 20 about x tips the sight's forward from (0, 0, 1) down to about (0,
			// -0.34, 0.94), so its ray aims 20 degrees below level.
			sight.transform.rotation = Quaternion.Euler(20, 0, 0);
			weapons.raycastTransform = sight.transform;
			weapons.RightMissileTube = Obj("RightMissileTube", new Vector3(3, 32, 0), parent: ship);
			weapons.LeftMissileTube = Obj("LeftMissileTube", new Vector3(-3, 32, 0), parent: ship);
			weapons.RightWeapon = Obj("RightWeapon", new Vector3(4, 31, 5), parent: ship).transform;
			weapons.LeftWeapon = Obj("LeftWeapon", new Vector3(-4, 31, 5), parent: ship).transform;
			foreach (var launcher in new[] { weapons.RightMissileTube, weapons.LeftMissileTube, weapons.RightWeapon.gameObject, weapons.LeftWeapon.gameObject }) launcher.AddComponent<AudioSource>();
			weapons.JetFighter_Position = Obj("JetPosition", new Vector3(0, 80, -50), parent: ship).transform;
			weapons.MissilePrefab = missile;
			weapons.RocketPrefab = rocket;
			weapons.BulletPrefab = bullet;
			weapons.AlliedJetFighter_Prefab = jet;
			// Every ship other than the chosen one stops here, with no camera target, audio source
			// or GamePlayGUI.
			if (name != AppLevelData.PlayerHelicopter) continue;
			follow.targetTransform = ship.transform;
			ship.AddComponent<AudioSource>();
			var gui = ship.AddComponent<GamePlayGUI>();
			gui.HelicopterScript = move;
			gui.HelicopterWeaponScript = weapons;
			gui.TargetLockedClip = Clip("target_locked");
		}

		for (int i = 0; i < Targets.Length; i++)
		{
			// The int arithmetic divides before the float conversion, which fans the targets out
			// from the middle. For i = 0, 1, 2, 3, 4, x is 0, -12, 12, -24, 24, and the last, i =
			// 17, gives -108.
			float x = (i % 2 == 0 ? 1 : -1) * (i + 1) / 2 * 12;
			var target = Box(Targets[i], new Vector3(x, 2, 100), new Vector3(4, 4, 4), "target");
			var script = target.AddComponent<DestroyObjects_Script>();
			script.explosion_Prefab = explosion;
			script.Arrow = Obj("Arrow", new Vector3(x, 8, 100), parent: target);
		}
		foreach (var (name, x) in new[] { ("Marine_Troop_rifle", 6f), ("Marine_Troop_RocketGun", -6f) })
		{
			var soldier = Box(name, new Vector3(x, 1, 104), new Vector3(1, 2, 1));
			soldier.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
			soldier.AddComponent<SoldiersScript>();
			// Both soldiers get SoldiersScript; only the rifleman also gets Rifle_GroundEnemy.
			if (name == "Marine_Troop_rifle") soldier.AddComponent<Rifle_GroundEnemy>();
		}

		var heli = EnemyHeli("EnemyHeli", new Vector3(-40, 40, 150));
		var loop = heli.AddComponent<EnemyHeliAI>();
		loop.ExplosionPrefab = Obj("HeliFire", new Vector3(-40, 40, 150), parent: heli);
		// The fire object starts inactive, hidden under the heli until it is switched on.
		loop.ExplosionPrefab.SetActive(false);
		// The four waypoints are the corners of an 80 by 50 rectangle at height 40, starting at
		// the heli's own position.
		loop.Pos1 = Obj("Pos1", new Vector3(-40, 40, 150));
		loop.Pos2 = Obj("Pos2", new Vector3(40, 40, 150));
		loop.Pos3 = Obj("Pos3", new Vector3(40, 40, 200));
		loop.Pos4 = Obj("Pos4", new Vector3(-40, 40, 200));

		// One enemy heli is built per projectile prefab, with that prefab as its BulletPrefab, so
		// all four projectile types appear in a mission.
		var shots = new[] { Projectile<RocketPrefab_Script>("RocketPrefab", explosion), Projectile<GuidedMissile_Script>("GuideMissilePrefab", explosion),
			Projectile<MissilePrefab_Script>("MissilePrefab", explosion), Projectile<MissileProjectile>("Shell", explosion) };
		for (int i = 0; i < shots.Length; i++)
		{
			// x runs -45, -15, 15, 45: one column per projectile type, 30 units apart. Each
			// column's path leads away in z from 60 to 120 and splits 10 units to either side at z
			// = 90.
			float x = -45 + 30 * i;
			var tg = EnemyHeli("EnemyHeli_" + shots[i].name, new Vector3(x, 35, 60));
			var ai = tg.AddComponent<EnemyHeliAI_TG>();
			ai.ExplosionPrefab = Obj("HeliFire", new Vector3(x, 35, 60), parent: tg);
			ai.ExplosionPrefab.SetActive(false);
			ai.RocketLauncher = Obj("RocketLauncher", new Vector3(x, 33, 63), parent: tg);
			ai.BulletPrefab = shots[i];
			ai.Pos1 = Obj("Pos1", new Vector3(x, 35, 60));
			ai.Pos2 = Obj("Pos2", new Vector3(x, 35, 80));
			ai.Pos31 = Obj("Pos31", new Vector3(x - 10, 35, 90));
			ai.Pos32 = Obj("Pos32", new Vector3(x + 10, 35, 90));
			ai.Pos4 = Obj("Pos4", new Vector3(x, 35, 120));
		}
	}

	/// <summary>An enemy helicopter: a target that is flown by its script until it falls.</summary>
	static GameObject EnemyHeli(string name, Vector3 position)
	{
		// Tagged target like the ground targets. The kinematic body keeps physics from pushing it,
		// so it moves only when code moves it.
		var heli = Box(name, position, new Vector3(6, 4, 12), "target");
		heli.AddComponent<Rigidbody>().isKinematic = true;
		heli.AddComponent<Animation>();
		return heli;
	}
}
