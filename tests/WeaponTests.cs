/*
 * Checks the player's weapons, the damage each enemy shot does, the payout and sinking of
 * destroyed targets, blast knockback and the enemy helicopter AIs. Most tests load Mission1 with a
 * chosen ship, fire with hold, key or click commands, then use hit to stage a collision between
 * two named objects. Afterwards they read Play.Weapons, AppLevelData.doller, the names the GUI has
 * shown and object tags. A tag of Finish marks a spent target.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player's weapons, damage, targets, blasts and the enemies.</summary>
public class WeaponTests
{
	/// <summary>
	/// Sets the ship after Play.Start and before the load, the order the mission scene needs in
	/// order to spawn that ship.
	/// </summary>
	static void StartWith(string ship)
	{
		Play.Start();
		AppLevelData.PlayerHelicopter = ship;
		Play.Run("load Mission1");
	}

	/// <summary>Within the few hundredths of a degree that the ship yaws in its first physics step, before its tail rotor runs.</summary>
	static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.05f; }

	[Fact]
	public void GunBulletsLandOnTheCrosshairPointAndTheHudShowsTheTargets()
	{
		// Steregushchiy shows no lock marker. Huitfeldt shows the target point and the lock
		// marker, and counts 0 of its 23 targets destroyed.
		StartWith("Steregushchiy");
		Play.Run("frames 2");
		Assert.DoesNotContain("TargetLockedPoint", Play.Shown());
		StartWith("Huitfeldt");
		Play.Run("frames 2");
		var shown = Play.Shown();
		Assert.Contains("Targets (0-23)", shown);
		Assert.Contains("Doller $0", shown);
		Assert.Contains("TargetPoint", shown);
		Assert.Contains("TargetLockedPoint", shown);
		// Ten health dots are drawn at full health.
		Assert.Equal(10, Play.Drawn("GamePlay/HealthDot"));
		Assert.Equal(23, Play.Weapons.No_of_Targets);

		while (Play.Obj("Bullet(Clone)") == null) Play.Run("hold 1170 620 1");
		var aim = Play.Weapons.CrossHairTargetPos;
		var bullets = Play.All("Bullet(Clone)");
		Assert.Equal(new[] { new Vector3(2, 30, 16), new Vector3(-2, 30, 16) }, bullets.Select(b => b.transform.position), Near);
		Play.Run("frames 10");
		// Ten frames later every bullet rests on the crosshair point read at firing, so bullets
		// fly to the aimed point and not straight ahead.
		Assert.All(bullets, b => Assert.True(Vector3.Distance(aim, b.transform.position) < 0.01f));

		// Targets destroyed in play leave the list, down to the last one.
		var targets = GameObject.FindGameObjectsWithTag("target");
		foreach (var target in targets.Skip(1)) Object.Destroy(target);
		Play.Run("frames 2");
		Assert.Contains("Targets (22-23)", Play.Shown());
		// With all others destroyed, the one remaining target is the locked one; destroying it as
		// well empties the list and completes the mission.
		Assert.Same(targets[0].transform, Helicopter_Weapon_Script.target);
		Object.Destroy(targets[0]);
		Play.Run("frames 2");
		Assert.Equal(0, Play.Weapons.TargetObjects.length);
		Assert.Equal(GameStates.COMPLETED, GamePlayGUI.gameState);
	}

	[Fact]
	public void RocketsMissilesAndAlliedAttacksStopAtZero()
	{
		StartWith("Huitfeldt");
		// Sixteen frames of B fire rockets. They spawn mirrored at x 4 and -4, height 31 and 5
		// ahead, and the first one points along +x.
		Play.Run("key B 16");
		Assert.Equal(new[] { new Vector3(4, 31, 5), new Vector3(-4, 31, 5) }, Play.All("RocketProjectile(Clone)").Select(r => r.transform.position), Near);
		Assert.True(Vector3.Distance(Vector3.right, Play.Obj("RocketProjectile(Clone)").transform.forward) < 0.01f);

		// Holding F for four frames fires only one missile. Of the next three presses only two
		// fire, giving three missiles alternating between x 3 and -3, and the count ends at 0
		// instead of going below.
		Play.Run("key F 4");
		Assert.Single(Play.All("HomingMissilePrefab(Clone)"));
		Play.Run("key F", "key F", "key F");
		Assert.Equal(new[] { new Vector3(3, 32, 0), new Vector3(-3, 32, 0), new Vector3(3, 32, 0) }, Play.All("HomingMissilePrefab(Clone)").Select(m => m.transform.position), Near);
		Assert.Equal(0, Play.Weapons.GuidedMissileCount);

		// Four clicks on the allied button bring three jets near (0, 80, -50). The fourth click
		// finds DropBombsCount already at 0.
		Play.Run("click 1170 460", "click 1170 460", "click 1170 460", "click 1170 460");
		Assert.Equal(3, Play.All("AlliedJet(Clone)").Length);
		Assert.True(Near(new Vector3(0, 80, -50), Play.Obj("AlliedJet(Clone)").transform.position));
		Assert.Equal(0, Play.Weapons.DropBombsCount);
		Assert.Contains("0", Play.Shown());
	}

	[Fact]
	public void EachEnemyHitTakesItsDamage()
	{
		Play.Start("Mission1");
		// Flying forward first makes torqueApply non-zero, so the loop can check that every hit
		// before the last leaves it running.
		Play.Run("stick 0 1", "frames 80", "stick 0 0");
		new GameObject("Rifle_Bullet(Clone)");
		// Created so that it can be named as a striker in the hit command.
		new GameObject("TI_Cliff_2");
		// Damage by striker: 10, 5, 5, 3, 0 for the shell and 10 for the cliff, 33 in all.
		foreach (var (name, damage) in new[] { ("MissilePrefab(Clone)", 10), ("GuideMissilePrefab(Clone)", 5), ("RocketPrefab(Clone)", 5),
			("Rifle_Bullet(Clone)", 3), ("Shell(Clone)", 0), ("TI_Cliff_2", 10) })
		{
			float health = Play.Weapons.HealthValue;
			Assert.NotEqual(0, Helicopter_Script.torqueApply);
			Play.Run("hit Steregushchiy " + name);
			Assert.Equal(health - damage, Play.Weapons.HealthValue);
		}
		// The cliff hit, the last one, drops torqueApply to 0. After the 33 damage, seven health
		// dots are drawn instead of ten.
		Assert.Equal(0, Helicopter_Script.torqueApply);
		Assert.Equal(7, Play.Drawn("GamePlay/HealthDot"));
	}

	[Fact]
	public void ABarrelHitByABulletPaysDarkensSinksTiltsAndLeavesTheTargetList()
	{
		Play.Start("Mission1");
		var barrel = Play.Obj("Barrel");
		var arrow = barrel.GetComponent<DestroyObjects_Script>().Arrow;
		// Bullets are fired first so that a bullet clone exists to strike the barrel.
		Play.Run("hold 1170 620 5", "hit Barrel Bullet(Clone)");
		// The payout and count match the HUD: 5 dollars, and 1 of 23 targets destroyed. The barrel
		// also darkens to 0.165 grey, drops to y 0 and spawns one explosion.
		Assert.Equal(5, AppLevelData.doller);
		Assert.Equal(new Color(0.165f, 0.165f, 0.165f, 1), barrel.renderer.materials[0].GetColor("_Color"));
		Assert.Equal(0, barrel.transform.position.y, 3);
		Assert.NotEqual(0, Quaternion.Angle(Quaternion.identity, barrel.transform.rotation));
		Assert.Equal("Finish", barrel.tag);
		Assert.Equal(22, Play.Weapons.TargetObjects.length);
		Assert.False(arrow.activeInHierarchy);
		Assert.Single(Play.All("Explosion(Clone)"));
		Assert.Contains("Doller $5", Play.Shown());
		Assert.Contains("Targets (1-23)", Play.Shown());

		// The script is gone after the first hit: later hits pay nothing.
		Play.Run("hit Barrel Bullet(Clone)");
		Assert.Equal(5, AppLevelData.doller);
		Assert.Single(Play.All("Explosion(Clone)"));
	}

	[Fact]
	public void PayoutAndSinkingFollowTheTargetsName()
	{
		Play.Start("Mission1");
		// Rockets are fired first so that a rocket clone exists to strike with.
		Play.Run("key B 16");
		// By name: Hangar pays 50 and sinks 2 units, Tank_CV pays 25 and sinks 2, and Watchtower
		// pays 25 and sinks 0.9.
		foreach (var (name, pay, sink) in new[] { ("Hangar", 50, 2f), ("Tank_CV", 25, 2f), ("Watchtower", 25, 0.9f) })
		{
			int dollars = AppLevelData.doller;
			var target = Play.Obj(name).transform;
			float y = target.position.y;
			Play.Run("hit " + name + " RocketProjectile(Clone)");
			Assert.Equal(dollars + pay, AppLevelData.doller);
			Assert.Equal(y - sink, target.position.y, 3);
		}
	}

	[Fact]
	public void BlastsFlingBodiesAndMarkSoldiers()
	{
		Play.Start("Mission1");
		var rifle = Play.Obj("Marine_Troop_rifle");
		var rocketGun = Play.Obj("Marine_Troop_RocketGun");
		// The barrel's blast lifts both soldiers above y 1, frees their constraints and marks them
		// Destroyed. They land on opposite sides, the rifle soldier past x 6 and the rocket
		// soldier past x -6, so bodies are pushed away from the blast.
		Play.Run("hold 1170 620 5", "frames 10", "hit Barrel Bullet(Clone)", "frames 1");
		foreach (var soldier in new[] { rifle, rocketGun })
		{
			Assert.True(soldier.GetComponent<SoldiersScript>().Destroyed);
			Assert.Equal(RigidbodyConstraints.None, soldier.rigidbody.constraints);
			Assert.True(soldier.transform.position.y > 1);
		}
		Assert.True(rifle.transform.position.x > 6 && rocketGun.transform.position.x < -6);

		// The enemy's shell blasts the same way, with one explosion.
		Play.Start("Mission1");
		// After 80 frames an enemy shell exists to strike the soldier, and the shell is removed on
		// impact.
		Play.Run("frames 80", "hit Marine_Troop_rifle Shell(Clone)", "frames 1");
		rifle = Play.Obj("Marine_Troop_rifle");
		Assert.True(rifle.GetComponent<SoldiersScript>().Destroyed);
		Assert.True(rifle.transform.position.y > 1);
		Assert.Single(Play.All("Explosion(Clone)"));
		Assert.Null(Play.Obj("Shell(Clone)"));

		// Several contact points in one collision still give one blast.
		Vector3 ShellBlast(int contacts)
		{
			Play.Start("Mission1");
			Play.Run("frames 80");
			var soldier = Play.Obj("Marine_Troop_rifle");
			// The contact lies one unit toward -x of the soldier. OnCollisionEnter is then called
			// directly with one contact and then two; equal velocities mean the blast is applied
			// once per collision, not once per contact point.
			var contact = new ContactPoint { point = soldier.transform.position - Vector3.right };
			Play.Get<MissileProjectile>("Shell(Clone)").OnCollisionEnter(new Collision { gameObject = soldier, contacts = Enumerable.Repeat(contact, contacts).ToArray() });
			return soldier.rigidbody.velocity;
		}
		Assert.Equal(ShellBlast(1), ShellBlast(2));
	}

	[Fact]
	public void EnemyHelicopterLoopsItsWaypointsAndFallsToAMissile()
	{
		Play.Start("Mission1");
		var heli = Play.Obj("EnemyHeli");
		var ai = heli.GetComponent<EnemyHeliAI>();
		// After 50 frames x lies between -30 and -29, and 400 frames later the helicopter has
		// passed z 150.
		Play.Run("frames 50");
		Assert.InRange(heli.transform.position.x, -30f, -29f);
		Play.Run("frames 400");
		Assert.True(heli.transform.position.z > 150);

		// Pressing F makes a homing missile to strike with. One hit retags the helicopter Finish,
		// shows ExplosionPrefab, turns its physics on and drops it from the 23 targets.
		Play.Run("key F", "hit EnemyHeli HomingMissilePrefab(Clone)");
		Assert.Equal("Finish", heli.tag);
		Assert.True(ai.ExplosionPrefab.activeInHierarchy);
		Assert.False(heli.rigidbody.isKinematic);
		Assert.Equal(22, Play.Weapons.TargetObjects.length);
		// 210 frames later its animation has stopped, EnemyHeliAI has been removed and the
		// helicopter has fallen below y 30.
		Play.Run("frames 210");
		Assert.False(heli.GetComponent<Animation>().isPlaying);
		Assert.Null(heli.GetComponent<EnemyHeliAI>());
		Assert.True(heli.transform.position.y < 30);
	}

	[Fact]
	public void RocketsAndBulletsAddUpOnOneHitCounter()
	{
		Play.Start("Mission1");
		// Rockets and 120 frames of gunfire leave clones of both to strike with.
		Play.Run("key B 16", "hold 1170 620 120");
		void Hits(string heli, string shot, int n) { for (int i = 0; i < n; i++) Play.Run("hit " + heli + " " + shot); }

		// Counts per helicopter before the Finish tag: EnemyHeli falls on its 6th rocket.
		// EnemyHeli_RocketPrefab falls on 5 rockets plus 15 bullets, and EnemyHeli_Shell on 19
		// bullets plus 1 rocket.
		Hits("EnemyHeli", "RocketProjectile(Clone)", 5);
		Assert.Equal("target", Play.Obj("EnemyHeli").tag);
		Hits("EnemyHeli", "RocketProjectile(Clone)", 1);
		Assert.Equal("Finish", Play.Obj("EnemyHeli").tag);

		Hits("EnemyHeli_RocketPrefab", "RocketProjectile(Clone)", 5);
		Hits("EnemyHeli_RocketPrefab", "Bullet(Clone)", 14);
		Assert.Equal("target", Play.Obj("EnemyHeli_RocketPrefab").tag);
		Hits("EnemyHeli_RocketPrefab", "Bullet(Clone)", 1);
		Assert.Equal("Finish", Play.Obj("EnemyHeli_RocketPrefab").tag);

		Hits("EnemyHeli_Shell", "Bullet(Clone)", 19);
		Assert.Equal("target", Play.Obj("EnemyHeli_Shell").tag);
		Hits("EnemyHeli_Shell", "RocketProjectile(Clone)", 1);
		Assert.Equal("Finish", Play.Obj("EnemyHeli_Shell").tag);
	}

	[Fact]
	public void TgHelicopterFliesToABranchPointHoversAndFiresEverySecond()
	{
		Play.Start("Mission1");
		var tg = Play.Obj("EnemyHeli_RocketPrefab");
		var ai = tg.GetComponent<EnemyHeliAI_TG>();
		// After 70 frames the TG helicopter is within 2 units of Pos31 or Pos32, with
		// Responsivefire on and one rocket fired. Fifty frames later it has not moved and has
		// fired a second rocket.
		Play.Run("frames 70");
		Assert.True(ai.Responsivefire);
		var hover = tg.transform.position;
		Assert.True(Vector3.Distance(hover, ai.Pos31.transform.position) < 2 || Vector3.Distance(hover, ai.Pos32.transform.position) < 2);
		Assert.Single(Play.All("RocketPrefab(Clone)"));
		Play.Run("frames 50");
		Assert.Equal(hover, tg.transform.position);
		Assert.Equal(2, Play.All("RocketPrefab(Clone)").Length);
	}

	[Fact]
	public void EnemyRocketsAndMissilesHomeOnThePlayerAndBlowUpOnIt()
	{
		Play.Start("Mission1");
		Play.Run("frames 70");
		var ship = Play.Ship.transform;
		// After 70 frames one of each enemy shot exists, and within 5 frames each has closed more
		// than 5 units on the ship.
		var shots = new[] { "RocketPrefab(Clone)", "GuideMissilePrefab(Clone)", "MissilePrefab(Clone)" }.Select(Play.Obj).ToArray();
		var before = shots.Select(s => Vector3.Distance(s.transform.position, ship.position)).ToArray();
		Play.Run("frames 5");
		for (int i = 0; i < shots.Length; i++) Assert.True(Vector3.Distance(shots[i].transform.position, ship.position) < before[i] - 5);

		var smoke = shots[0].GetComponent<ParticleSystem>();
		// The rocket striking the ship stops its smoke, destroys itself and leaves one explosion.
		Play.Run("hit RocketPrefab(Clone) Steregushchiy");
		Assert.Equal(0, smoke.emissionRate);
		// Unity objects convert to false once destroyed, so these asserts test whether each shot
		// is gone.
		Assert.False(shots[0]);
		Assert.Single(Play.All("Explosion(Clone)"));

		// The rocket and the guided missile live 2 seconds, the missile 10.
		Play.Run("frames 100");
		Assert.False(shots[1]);
		Assert.True(shots[2]);
	}

	[Fact]
	public void ShellLandsOnTheAlliedPositionScaledFromTheOrigin()
	{
		Play.Start("Mission1");
		while (Play.Obj("Shell(Clone)") == null) Play.Run("frames 1");
		var shell = Play.Obj("Shell(Clone)").transform;
		Play.Run("frames 250");
		// The factor is x divided by 60, and it must lie between 0.8 and 1.23; the shell lands at
		// ground level with z equal to 160 times the factor. Worked case: x 60 gives a factor of 1
		// and z 160.
		float scale = shell.position.x / 60;
		Assert.InRange(scale, 0.8f, 1.23f);
		Assert.Equal(0, shell.position.y, 1);
		Assert.Equal(160 * scale, shell.position.z, 1);
	}
}
