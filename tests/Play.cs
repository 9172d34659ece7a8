using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world, as Unity's is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's own scenes and drives them with the example's own commands.</summary>
static class Play
{
	public static StringWriter Log;

	/// <summary>Boots as the example does (scene 0, one frame), then loads the scene if one is named.</summary>
	public static void Start(string scene = null, string prefsFile = null)
	{
		Scenes.Register();
		Host.Log = Log = new StringWriter();
		Host.Boot(1280, 720, prefsFile);
		if (scene != null) Run("load " + scene);
	}

	/// <summary>Each command must be carried out (the example prints nothing) and no script may throw.</summary>
	public static void Run(params string[] commands)
	{
		foreach (var command in commands)
		{
			var output = new StringWriter();
			Shell.Execute(command, output);
			Assert.Equal("", output.ToString());
		}
		Assert.Equal(0, Host.Exceptions);
	}

	public static string[] Shown() { return Host.Shown.Select(d => d.What).ToArray(); }
	public static int Drawn(string what) { return Host.Shown.Count(d => d.What == what); }
	public static GameObject Obj(string name) { return Host.Newest(name); }
	public static T Get<T>(string name) where T : Component { return Host.Newest(name).GetComponent<T>(); }
	public static GameObject[] All(string name) { return Host.Objects.Where(o => o.name == name).ToArray(); }

	/// <summary>The player's ship in a mission and its weapons.</summary>
	public static GameObject Ship { get { return Obj(AppLevelData.PlayerHelicopter); } }
	public static Helicopter_Weapon_Script Weapons { get { return Ship.GetComponent<Helicopter_Weapon_Script>(); } }

	/// <summary>Fires rockets and a missile, then hits every target with them as contacts.</summary>
	public static void DestroyAllTargets()
	{
		Run("key B 16", "key F");
		foreach (var target in Scenes.Targets) Run("hit " + target + " RocketProjectile(Clone)");
		foreach (var heli in new[] { "EnemyHeli", "EnemyHeli_RocketPrefab", "EnemyHeli_GuideMissilePrefab", "EnemyHeli_MissilePrefab", "EnemyHeli_Shell" })
			Run("hit " + heli + " HomingMissilePrefab(Clone)");
	}
}
