/*
 * Drives the menu scenes through the Play helper with the same command lines the console host
 * reads, then checks what was drawn, logged, saved in PlayerPrefs and loaded. Each test calls
 * Play.Start first, optionally naming a scene or a prefs file, and Play.Run feeds its commands in
 * order. Clicks are screen coordinates of menu buttons, so moving a button in a menu script
 * changes these numbers. Play.Shown and Play.Drawn read what was drawn after the commands have
 * run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the store, the exit dialog and mission selection.</summary>
public class MenuTests
{
	/// <summary>
	/// A random name under the temp folder gives a test its own prefs file, which the test deletes
	/// as its last step.
	/// </summary>
	static string NewPrefsFile() { return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()); }

	[Fact]
	public void FirstLaunchUnlocksTheFirstShipZeroesTotalsAndSlidesButtonsIn()
	{
		string file = NewPrefsFile();
		Play.Start(prefsFile: file);
		Assert.Equal(new[] { 1, 0, 0, 0 }, Scenes.Ships.Select(s => PlayerPrefs.GetInt(s)));
		Assert.Contains("Total Dollers $0", Play.Shown());
		Assert.Contains("Total Coins: 0", Play.Shown());
		Assert.Contains("MainMenu/title", Play.Shown());
		Play.Run("frames 60");
		// Sixty frames let the buttons slide into place; positions are compared to one decimal
		// place.
		Assert.Equal(566.4f, Host.Shown.First(d => d.What == "MainMenu/play_off").Rect.y, 1);
		Assert.Equal(25.6f, Host.Shown.First(d => d.What == "MainMenu/sound_on").Rect.x, 1);
		Assert.Equal(316.8f, Host.Shown.First(d => d.What == "MainMenu/store_off").Rect.y, 1);

		// A later launch keeps what was earned.
		PlayerPrefs.SetInt("TotalDoller", 300);
		PlayerPrefs.Save();
		Play.Start(prefsFile: file);
		Assert.Contains("Total Dollers $300", Play.Shown());
		File.Delete(file);
	}

	[Fact]
	public void NextAndPrevBrowseUnlockedShipsAndChooseTheOneInPlay()
	{
		Play.Start();
		PlayerPrefs.SetInt("Huitfeldt", 1);
		PlayerPrefs.SetInt("Hamina", 1);
		// 1150 360 is the main menu's Next button: each click moves to the next unlocked ship and
		// makes it the one in play.
		Play.Run("load MainMenu", "click 1150 360");
		Assert.Equal("Huitfeldt", AppLevelData.PlayerHelicopter);
		Assert.Equal(new[] { false, true, false, false }, Scenes.Ships.Select(s => Play.All(s)[0].activeInHierarchy));
		Play.Run("click 1150 360");
		Assert.Equal("Hamina", AppLevelData.PlayerHelicopter);
		// Hamina is the last unlocked ship here, so no Next button is drawn.
		Assert.DoesNotContain("MainMenu/Next_off", Play.Shown());
		Play.Run("click 120 300");
		Assert.Equal("Huitfeldt", AppLevelData.PlayerHelicopter);

		// The store opens on the first ship, and Back leaves it in play.
		Play.Run("click 140 360", "click 100 680");
		Assert.Equal("Steregushchiy", AppLevelData.PlayerHelicopter);
	}

	[Fact]
	public void BrowsingSkipsALockedShipBothWays()
	{
		Play.Start();
		PlayerPrefs.SetInt("Hamina", 1);
		PlayerPrefs.SetInt("BattleShip", 1);
		Play.Run("load MainMenu", "click 1150 360");
		Assert.Equal("Hamina", AppLevelData.PlayerHelicopter);
		Play.Run("click 1150 360");
		Assert.Equal("BattleShip", AppLevelData.PlayerHelicopter);
		// Prev goes from BattleShip to Hamina, then over the locked Huitfeldt to Steregushchiy.
		Play.Run("click 120 300", "click 120 300");
		Assert.Equal("Steregushchiy", AppLevelData.PlayerHelicopter);
	}

	[Fact]
	public void StoreShowsEachShipAndBuysOnlyAboveThePrice()
	{
		string file = NewPrefsFile();
		Play.Start(prefsFile: file);
		Play.Run("frames 60", "click 140 360");
		var shown = Play.Shown();
		Assert.Contains("Steregushchiy", shown);
		Assert.Contains(shown, s => s.Contains("lead ship"));
		Assert.Contains(shown, s => s.StartsWith("    27 kn"));
		Assert.Equal(new[] { "StoreMenu/BigGun_Icons", "StoreMenu/Gun_Icon" }, shown.Where(s => s.StartsWith("StoreMenu/") && s.Contains("con")));
		Assert.DoesNotContain("Price: ", shown);

		var ships = new[] { ("Huitfeldt-class\nfrigate", "$500", 3), ("Hamina", "$1000", 4), ("Admiral Sergey\nGorshkov", "$1500", 4) };
		foreach (var (name, price, icons) in ships)
		{
			// 1150 500 is the store's Next button. Every later ship is still locked, so each shows
			// its price and the large lock.
			Play.Run("click 1150 500");
			shown = Play.Shown();
			Assert.Contains(name, shown);
			Assert.Contains(price, shown);
			Assert.Equal(icons, shown.Count(s => s.StartsWith("StoreMenu/") && s.Contains("con")));
			Assert.Contains("StoreMenu/Locklarge", shown);
		}
		// Two Prev clicks step back from the fourth ship to Huitfeldt.
		Play.Run("click 540 500", "click 540 500");

		// Exactly the price of 500 is not enough to buy. 501 buys the ship, leaving 1, and the
		// unlock is written to the file at once.
		PlayerPrefs.SetInt("TotalDoller", 500);
		Play.Run("click 850 340");
		Assert.Equal(0, PlayerPrefs.GetInt("Huitfeldt"));
		Assert.Equal(500, PlayerPrefs.GetInt("TotalDoller"));

		PlayerPrefs.SetInt("TotalDoller", 501);
		Play.Run("click 850 340");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalDoller"));
		Assert.Contains("Huitfeldt\tint\t1", File.ReadAllLines(file));
		Assert.DoesNotContain("$500", Play.Shown());

		Play.Run("click 100 680", "click 1150 360");
		Assert.Equal("Huitfeldt", AppLevelData.PlayerHelicopter);
		File.Delete(file);
	}

	[Fact]
	public void ShareMoreGamesAndSound()
	{
		Play.Start();
		Play.Run("frames 60", "click 140 490", "click 140 620");
		Assert.Contains("Share: Warship Modern Battle https://play.google.com/store/apps/details?id=com.example.warship", Play.Log.ToString());
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example%20Studio", Play.Log.ToString());
		Play.Run("click 80 60");
		Assert.True(AudioListener.pause);
		Assert.Contains("MainMenu/sound_off", Play.Shown());
		Play.Run("click 80 60");
		Assert.False(AudioListener.pause);
		Assert.Contains("MainMenu/sound_on", Play.Shown());
	}

	[Fact]
	public void EscapeOpensTheExitDialogNoReturnsYesQuits()
	{
		Play.Start();
		Play.Run("key Escape");
		Assert.Contains("MainMenu/Exit_title", Play.Shown());
		// While the exit dialog is open, the totals are not drawn; No at 830 440 closes it.
		Assert.DoesNotContain("Total Dollers $0", Play.Shown());
		Play.Run("click 830 440");
		Assert.Contains("Total Dollers $0", Play.Shown());
		Assert.False(Host.QuitRequested);

		// From a locked ship in the store, No shows the ship in play again.
		Play.Run("click 140 360", "click 1150 500", "key Escape", "click 830 440", "frames 1");
		Assert.Equal(new[] { true, false, false, false }, Scenes.Ships.Select(s => Play.All(s)[0].activeInHierarchy));
		Play.Run("key Escape", "click 400 440");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void SelectionLocksTilesAboveTheLevelAndLoadsAnOpenMission()
	{
		Play.Start("SelectionMenu");
		Assert.Contains("Ads: banner shown", Play.Log.ToString());
		// Three tiles are drawn locked at the starting level. Clicking the tile at 1000 400 while
		// it is locked leaves build index 9 loaded.
		Assert.Equal(3, Play.Drawn("SelectionMenu/lock"));
		Play.Run("click 1000 400");
		Assert.Equal(9, Application.loadedLevel);

		// Raising Level to 2 unlocks that tile within one frame, and the same click then loads
		// mission 2.
		PlayerPrefs.SetInt("Level", 2);
		Play.Run("frames 1");
		Assert.Equal(2, Play.Drawn("SelectionMenu/lock"));
		Play.Run("click 1000 400");
		Assert.Equal(2, Application.loadedLevel);

		Play.Run("load SelectionMenu", "click 100 40");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EightMissionSelectionLoadsOnlyOpenTiles()
	{
		Play.Start("SelectionMenu1");
		Assert.Equal(Enumerable.Range(1, 8).Select(n => "Mission - " + n), Play.Shown().Where(s => s.StartsWith("Mission - ")));
		// Only mission 1 is open here, so a click at 500 300 stays on index 10, while 200 300
		// loads index 1.
		Assert.Equal(7, Play.Drawn("SelectionMenu/lock"));
		Play.Run("click 500 300");
		Assert.Equal(10, Application.loadedLevel);
		Play.Run("click 200 300");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void StoreModelsShowOnlyTheShipInPlay()
	{
		Play.Start();
		AppLevelData.PlayerHelicopter = "Hamina";
		Play.Run("load SelectionMenu");
		// Of the four ship objects the selection menu creates, only Hamina, the ship set in play,
		// is still found.
		Assert.Equal(new[] { "Hamina" }, Scenes.Ships.Where(s => Play.Obj(s) != null));
	}
}
