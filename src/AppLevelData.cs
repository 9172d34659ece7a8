using System.Collections;
using UnityEngine;

/// <summary>
/// The game's shared data: the dollars earned in the mission, the ship in play and each ship's
/// rank, which decides its weapons (the store's order: 1 to 4).
/// </summary>
public class AppLevelData {
	public static int doller;
	public static string PlayerHelicopter = "Steregushchiy";
	public static Hashtable HelicoptersRank = new Hashtable { {"Steregushchiy", 1}, {"Huitfeldt", 2}, {"Hamina", 3}, {"BattleShip", 4} };
	public const string MI24_LOCKED_KEY = "MI24_LOCKED";
	static AppLevelData instance;

	public static AppLevelData GetInstance () {
		if (instance == null) instance = new AppLevelData();
		return instance;
	}

	/// <summary>
	/// Font sizes are given for a 720 pixel high screen and scaled to the one in use.
	/// </summary>
	public static int GetFontSize (int size) {
		return (int)(size * Screen.height / 720f);
	}
}
