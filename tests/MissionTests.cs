/*
 * Drives whole missions through the Play harness, which starts a scene, feeds scripted input such
 * as clicks, stick and tilt values and frame counts, and exposes the ship, the shown GUI names and
 * the weapons script. Each test begins with Play.Start, and the later Run calls depend on it. The
 * tests then read the static state that the game code shares across scenes, on GamePlayGUI,
 * Helicopter_Script, Time and PlayerPrefs. They cover the pause menu, the weapon buttons for each
 * ship, mission completion and failure, steering, the test flight sliders and the camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mission states, steering, the test flight and the camera.</summary>
public class MissionTests
{
	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Play.Start("Mission1");
		// The same click opens the pause menu each time, and timeScale drops to 0 while paused.
		// Each way out of the menu (resume, restart, menu) is checked to leave timeScale back at
		// 1.
		Play.Run("click 1230 30");
		Assert.Equal(GameStates.PAUSED, GamePlayGUI.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("GamePlay/Pause_title", Play.Shown());
		Play.Run("click 390 400", "frames 1");
		Assert.Equal(GameStates.PLAY, GamePlayGUI.gameState);
		Assert.Equal(1, Time.timeScale);

		var ship = Play.Ship;
		// Restart is a full scene load, not a reset: the level index is 1 again and the ship is a
		// new object.
		Play.Run("click 1230 30", "click 640 400", "frames 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(ship, Play.Ship);
		Assert.Equal(1, Time.timeScale);

		// The menu button loads level 0.
		Play.Run("click 1230 30", "click 890 400");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void WeaponButtonsFollowTheShipsRank()
	{
		// Each tuple is the ship, whether the bombs button shows and whether the missiles button
		// shows. Machine gun and rockets show for every ship, so the first ship has only those two
		// buttons and the last two ships have all four.
		foreach (var (ship, bombs, missiles) in new[] { ("Steregushchiy", false, false), ("Huitfeldt", true, false), ("Hamina", true, true), ("BattleShip", true, true) })
		{
			Play.Start();
			// PlayerHelicopter is set after Play.Start and before the load, so the mission scene
			// spawns that ship.
			AppLevelData.PlayerHelicopter = ship;
			Play.Run("load Mission1");
			var shown = Play.Shown();
			Assert.Contains("GamePlay/MachineGun_Off", shown);
			Assert.Contains("GamePlay/Rockets_Off", shown);
			Assert.Equal(bombs, shown.Contains("GamePlay/DropBombs_Off"));
			Assert.Equal(missiles, shown.Contains("GamePlay/Missiles_Off"));
		}
	}

	[Fact]
	public void ClearingEveryTargetUnlocksTheNextMissionAndBanksTheDollarsOnce()
	{
		Play.Start();
		// Starting the bank at 100 and reading 640 afterwards shows that the 540 from the mission
		// is added to the stored total rather than written over it.
		PlayerPrefs.SetInt("TotalDoller", 100);
		Play.Run("load Mission1");
		Play.DestroyAllTargets();
		Play.Run("frames 3");
		Assert.Contains("GamePlay/Accomplished_title", Play.Shown());
		Assert.Equal(GameStates.COMPLETED, GamePlayGUI.gameState);
		// Clearing mission 1 stores Level 2, one past the cleared mission.
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(640, PlayerPrefs.GetInt("TotalDoller"));
		// This click leaves the accomplished dialog for a screen that prints the banked total.
		Play.Run("click 750 400", "frames 1");
		Assert.Contains("Total Dollers $640", Play.Shown());

		// A stored level that is higher stays; clearing mission 3 also unlocks the MI24.
		PlayerPrefs.SetInt(AppLevelData.MI24_LOCKED_KEY, 1);
		Play.Run("load Mission1");
		Play.DestroyAllTargets();
		Play.Run("load Mission3");
		Play.DestroyAllTargets();
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(0, PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY));
		// Worked case: with Level at 6, clearing mission 1 would give 2, so the stored level only
		// ever rises.
		PlayerPrefs.SetInt("Level", 6);
		Play.Run("load Mission1");
		Play.DestroyAllTargets();
		Assert.Equal(6, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void HealthAtZeroShowsTheFailedDialog()
	{
		Play.Start("Mission1");
		// Health 3 equals one rifle bullet's damage, so a single hit brings it to exactly zero.
		Play.Weapons.HealthValue = 3;
		// The hit command names the striking object, so that object has to exist first.
		new GameObject("Rifle_Bullet(Clone)");
		Play.Run("hit Steregushchiy Rifle_Bullet(Clone)", "frames 1");
		Assert.Equal(GameStates.FAILED, GamePlayGUI.gameState);
		Assert.Contains("GamePlay/Failed_title", Play.Shown());
		// Failing also stores finish as 1, and the retry button below returns to play with health
		// reset to 100.
		Assert.Equal(1, PlayerPrefs.GetInt("finish"));
		Play.Run("click 500 400", "frames 1");
		Assert.Equal(GameStates.PLAY, GamePlayGUI.gameState);
		Assert.Equal(100, Play.Weapons.HealthValue);
	}

	[Fact]
	public void StickSetsSpeedAndTurnTiltSetsHeightAndTheFenceHolds()
	{
		Play.Start("Mission1");
		var ship = Play.Ship;
		// Of all the ships in Scenes.Ships, only the chosen one is present in the scene.
		Assert.Equal(new[] { "Steregushchiy" }, Scenes.Ships.Where(s => Play.Obj(s) != null));
		// Only the active main rotor is taken, so comparing its rotation before and after the
		// flight shows that it spins.
		var rotor = Host.Objects.First(o => o.name == "MainRotor" && o.activeInHierarchy).transform;
		var spin = rotor.rotation;

		// Full forward stick sets moveForward and raises torqueApply to at least 40 within 10
		// frames. After release the ship still covers 35 to 45 units in 50 frames, so speed
		// carries on after the stick is let go.
		Play.Run("stick 0 1", "frames 10");
		Assert.True(Helicopter_Script.moveForward);
		Assert.True(Helicopter_Script.torqueApply >= 40);
		float z = ship.transform.position.z;
		Play.Run("stick 0 0", "frames 50");
		Assert.InRange(ship.transform.position.z - z, 35, 45);
		Assert.NotEqual(spin, rotor.rotation);

		// Right stick swings the heading toward +x, and after release it holds within 1 degree.
		// Left stick held twice as long then swings it past centre to -x.
		Play.Run("stick 1 0", "frames 25", "stick 0 0", "frames 25");
		Vector3 heading = ship.transform.forward;
		Assert.True(heading.x > 0.1f);
		Play.Run("frames 25");
		Assert.True(Vector3.Angle(heading, ship.transform.forward) < 1);
		Play.Run("stick -1 0", "frames 50", "stick 0 0", "frames 25");
		Assert.True(ship.transform.forward.x < -0.1f);

		// turnRatio takes the stick's x value directly.
		Play.Run("stick -1 0", "frames 1");
		Assert.Equal(-1, GamePlayGUI.turnRatio);
		Play.Run("stick 1 0", "frames 1");
		Assert.Equal(1, GamePlayGUI.turnRatio);

		float y = ship.transform.position.y;
		// With tilt 0.5 and forward stick, the ship climbs about 1 unit in 20 frames.
		Play.Run("tilt 0.5", "stick 0 1", "frames 20");
		Assert.InRange(ship.transform.position.y - y, 0.9f, 1.1f);

		// The fence renderer stays hidden until the ship is placed at z 3100. After one frame
		// there, the fence shows and the ship's drag is 50.
		var fence = Play.Obj("BlockingFence").GetComponent<Renderer>();
		Assert.False(fence.enabled);
		ship.transform.position = new Vector3(0, 30, 3100);
		Play.Run("frames 1");
		Assert.True(fence.enabled);
		Assert.Equal(50, ship.rigidbody.drag);
	}

	[Fact]
	public void TestFlightSlidersMoveAndTurnTheCraft()
	{
		Play.Start("HelicopterTest");
		var craft = Play.Obj("Helicopter").transform;
		var control = craft.GetComponent<HelicopterControlScript>();
		Vector3 start = craft.position;
		// Holding at these screen points sets the vertical slider to about 0.833, which moves the
		// craft toward -z and up. The horizontal slider is then set to about 0.898, which turns
		// the craft.
		Play.Run("hold 1200 600 10");
		Assert.Equal(0.833f, control.VSliderValue, 2);
		Assert.True(craft.position.z < start.z - 1);
		Assert.True(craft.position.y > start.y);
		Play.Run("hold 1100 684 10");
		Assert.Equal(0.898f, control.HSliderValue, 2);
		Assert.NotEqual(0, Quaternion.Angle(Quaternion.identity, craft.rotation));

		// Both sliders at zero hold the heading.
		Play.Run("hold 1200 360 1", "hold 640 684 1");
		var turned = craft.rotation;
		Play.Run("frames 50");
		Assert.True(Quaternion.Angle(turned, craft.rotation) < 0.1f);
	}

	[Fact]
	public void CameraFollowsTheShipInPlay()
	{
		Play.Start("Mission1");
		var camera = Play.Obj("main_Camera").transform;
		// Yaw 90 makes the ship's forward +x. The camera takes the ship's position exactly and
		// faces the same way.
		Play.Ship.transform.position = new Vector3(10, 30, 20);
		Play.Ship.transform.rotation = Quaternion.Euler(0, 90, 0);
		Play.Run("frames 1");
		Assert.Equal(Play.Ship.transform.position, camera.position);
		Assert.True(Vector3.Distance(Vector3.right, camera.forward) < 0.01f);
	}
}
