using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's and the game's state are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game fresh with the given saved prefs, plays typed commands through the example, and fails the test
/// when a callback logged an exception.
/// </summary>
public abstract class Play : IDisposable {

	protected string log = "";

	// The game's statics as a fresh start has them; the saved currency is read again at each launch.
	static readonly Dictionary<FieldInfo, object> fresh = typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

	protected void Launch(params (string key, int value)[] prefs) {
		PlayerPrefs.UseFile(null);
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		foreach (var field in fresh) field.Key.SetValue(null, field.Value);
		Constants.Currency = PlayerPrefs.GetInt(Constants.PLAYER_PREF_CURRENCY);
		UnityEngine.Random.InitState(1);
		Time.timeScale = 1;
		log += Commands.Start();
	}

	// A level of main_scene as ChangeMissionScript leaves it: mission (0 for the tutorial) and wave.
	protected void Level(int mission, int wave) {
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_TRAINING, mission == 0 ? 1 : 0);
		Constants.LevelCount = mission == 0 ? 2 : mission - 1;
		Constants.WaveCount = wave;
		Do("scene main_scene");
	}

	protected string Do(params string[] commands) {
		string output = string.Concat(commands.Select(Commands.Run));
		log += output;
		return output;
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	protected static T Script<T>(string name) { return Find(name).GetComponent<T>(); }

	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	// Taps the gun button until the gun is in hand.
	protected void Select(GUN_TYPE gun) {
		for (int i = 0; i < 7 && Constants.CurrentGunType != gun; i++) Do("tap GunSelectionButton");
		Assert.Equal(gun, Constants.CurrentGunType);
	}

	public void Dispose() { Assert.DoesNotContain("Exception in", log); }
}
