/*
 * Builds each scene of the game in code: Register hands EngineHost one builder per scene name, and
 * each builder creates the game objects, tags, box colliders and components that the scripts look
 * up. Every builder first empties the shared table, then stores cameras, prefabs and layers in it
 * under the names of the Inspector fields that should receive them. Wire walks a script's public
 * fields and fills them from that table, or with new audio clips, muzzle particles and clip sets.
 * As a result, a script receives a shared value only if that value was stored before the script
 * was wired, so the order of lines inside a builder matters. Small factory helpers give every
 * object the same defaults: a position local to its parent, the Untagged tag, and one fixed button
 * box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes, built as their scene files would build them: only the objects, names, tags, colliders and Inspector
/// values that the scripts look up. There is no art; a button is a box collider in front of its camera.
/// </summary>
public static class Scenes {

	// Inspector values that many scripts share by field name, for the scene being built.
	static readonly Dictionary<string, object> shared = new Dictionary<string, object>();

	/// <summary>
	/// Stores the builders without calling them. The SampleInfo builder neither clears nor reads
	/// the shared table, but it wires nothing either, so stale entries cannot reach it.
	/// </summary>
	public static void Register() {
		EngineHost.RegisterScene("MainMenuScene", MainMenu);
		EngineHost.RegisterScene("SelectLevel", SelectLevel);
		EngineHost.RegisterScene("main_scene", MainScene);
		EngineHost.RegisterScene("Shop", Shop);
		EngineHost.RegisterScene("SampleInfo", () => Obj("SampleInfo").AddComponent<SampleInfo>());
	}

	static void MainMenu() {
		// Clearing first keeps the previous scene's cameras, prefabs and layers out of this
		// scene's Wire calls.
		shared.Clear();
		MainCamera();
		GameObject menu = Obj("MainMenu");
		menu.AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
		// The table is empty at this point, so Wire can only make audio clips, muzzle particles
		// and clip sets here. The button and pop-up fields are set by hand below.
		MainMenuScript script = Wire(menu.AddComponent<MainMenuScript>());
		script.PlayButton = Button("PlayButton", null, 0, 1, 10, "PlayButton");
		// Each on/off pair overlaps exactly and carries one tag, so a ray at that spot finds the
		// same tag whichever of the two it hits.
		script.SoundOnButton = Button("SoundOnButton", null, -7, -3, 10, "SoundButton");
		script.SoundOffButton = Button("SoundOffButton", null, -7, -3, 10, "SoundButton");
		script.MusicOnButton = Button("MusicOnButton", null, -3.5f, -3, 10, "MusicButton");
		script.MusicOffButton = Button("MusicOffButton", null, -3.5f, -3, 10, "MusicButton");
		// No field keeps the Help and Exit buttons; only their names and tags identify them.
		Button("HelpButton", null, 0, -3, 10, "Help");
		script.RateButton = Button("RateButton", null, 3.5f, -3, 10, "RateButton");
		Button("ExitButton", null, 7, -3, 10, "ExitButton");
		// The back key's pop-up and the exit button's are one.
		script.backButtonPopup = script.ExitBackGround = Obj("ExitPopup", null, 0, 0, 8, active: false);
		// These are children of an inactive pop-up. Physics.Raycast skips objects that are not
		// active in the hierarchy, so these buttons cannot be hit until the pop-up is shown.
		Button("ExitYesButton", script.ExitBackGround, -2, 0, 0, "ExitYesButton");
		Button("ExitNoButton", script.ExitBackGround, 2, 0, 0, "ExitNoButton");
		script.RateUsDialogue = Obj("RateUsDialogue", null, 0, 3, 8, active: false);
		Button("LikeIt", script.RateUsDialogue, -2, 0, 0, "LikeIt");
		Button("MayBeLater", script.RateUsDialogue, 2, 0, 0, "MayBeLater");
		script.HelpScreen = Obj("HelpScreen", null, 0, 0, 9, active: false);
		// This script never passes through Wire, so HelpScreen is the only field it gets here.
		menu.AddComponent<BacktoMainmenufromHelp>().HelpScreen = script.HelpScreen;
	}

	static void SelectLevel() {
		shared.Clear();
		// Stored under HudCamera so that the two pop-up closers, wired at the end of this builder,
		// can receive it through a field of that name.
		shared["HudCamera"] = MainCamera();
		GameObject screen = Obj("ChangeMission");
		screen.AddComponent<AudioSource>().clip = new AudioClip { name = "mission music" };
		// This script is not wired; every field it gets is assigned by hand in the lines below.
		ChangeMissionScript script = screen.AddComponent<ChangeMissionScript>();
		GameObject missions = script.MissionSelectionContainer = Obj("MissionSelectionContainer");
		script.Missions = new[] { "TutorialPage", "Mission1Page", "Mission2Page", "Mission3Page" }.Select(n => Obj(n, missions, active: false)).ToArray();
		// MissionLocked[i-1] is a child of Missions[i]. The tutorial page at index 0 has no lock,
		// so for example Mission1Lock sits under Mission1Page, which is Missions[1].
		script.MissionLocked = Enumerable.Range(1, 3).Select(i => Obj("Mission" + i + "Lock", script.Missions[i])).ToArray();
		Button("Back_Button", missions, -8, 0, 10, "Back_Button");
		Button("Next_Button", missions, 8, 0, 10, "Next_Button");
		Button("GameStartButton", missions, 0, -3, 10, "GameStartButton");
		Button("BacktoMainMenu", missions, -8, 4, 10, "BacktoMainMenu");
		script.HKGunButton = Button("HKGunButton", missions, -3.5f, 4, 10, "BuyHKGun");
		script.M4A1GunButton = Button("M4A1GunButton", missions, 0, 4, 10, "BuyM4A1Gun");
		script.SniperGunButton = Button("SniperGunButton", missions, 3.5f, 4, 10, "BuySniperGun");
		Coins(missions);
		GameObject levels = script.LevelSelectionContainer = Obj("LevelSelectionContainer", active: false);
		script.MissionLevels = Enumerable.Range(1, 3).Select(i => Obj("Mission" + i + "Levels", levels, active: false)).ToArray();
		// Every level page gets an identical PlayLevel button at the same spot. Only the button on
		// the page that is active, with all its parents active, can be hit.
		foreach (GameObject page in script.MissionLevels) Button("PlayLevel", page, 0, 0, 10, "PlayLevel");
		script.LoadingView = Obj("LoadingView", active: false);
		Obj("Spinner", script.LoadingView, 0, 0, 10).AddComponent<LoadinScreen>();
		script.SoldierAnim = Obj("LoadingSoldier", script.LoadingView, 10, -3, 10);
		script.LevelLockLayer = Obj("LevelLockLayer", null, 0, 0, 8, active: false);
		// Wire runs before this assignment, so the layer set here replaces anything Wire may have
		// put in that field.
		Wire(script.LevelLockLayer.AddComponent<CloseLockPopUP>()).LockedLayerLevel = script.LevelLockLayer;
		Button("CloseLockPopUp", script.LevelLockLayer, 0, 0, 0, "CloseLockPopUp");
		script.CannotBuyWeaponLayer = Obj("CannotBuyWeaponLayer", null, 0, 0, 8, active: false);
		Wire(script.CannotBuyWeaponLayer.AddComponent<CloseLockPopUpBuy>()).LockedLayerBuy = script.CannotBuyWeaponLayer;
		Button("CloseLockPopUPBuy", script.CannotBuyWeaponLayer, 0, 0, 0, "CloseLockPopUPBuy");
	}

	static void Shop() {
		shared.Clear();
		MainCamera();
		Obj("Shop").AddComponent<BuyButtonsScript>();
		Button("HKGunButton", null, -3.5f, 0, 10, "BuyHKGun");
		Button("M4A1GunButton", null, 0, 0, 10, "BuyM4A1Gun");
		Button("SniperGunButton", null, 3.5f, 0, 10, "BuySniperGun");
		Coins(null);
	}

	/// <summary>
	/// Prefabs and the HUD camera are stored before the first Wire call, so every script wired
	/// later can receive them by field name.
	/// </summary>
	static void MainScene() {
		shared.Clear();
		GameObject timer = Obj("Timer");
		timer.AddComponent<Timer>();
		shared["prefab_timer"] = Prefab(timer);
		shared["HolesPrefab"] = Prefab(Obj("BulletHole"));
		shared["HolesPrefab1"] = Prefab(Obj("BulletHoleMark"));
		shared["BloodSplitEnemy"] = Prefab(Obj("BloodSplit"));
		GameObject spark = Obj("Spark");
		spark.AddComponent<BlueBulletScript>();
		// The spark prefab is not stored in the shared table; it reaches HelliFiring by hand near
		// the end of this builder.
		Prefab(spark);

		Obj("Broadcaster").AddComponent<EventBroadcaster>();
		GameObject sound = Obj("SoundManager");
		sound.AddComponent<AudioSource>();
		Wire(sound.AddComponent<SoundManager>());
		GameObject player = Obj("Player", tag: "Player");
		player.AddComponent<FPSTouchRotation>();
		// This camera has the MainCamera tag and is a child of the player at height 2, so
		// Camera.main finds it while the player is active. The guns parented to it follow it.
		GameObject view = Obj("Main Camera", player, 0, 2, 0, "MainCamera");
		view.AddComponent<Camera>();
		view.AddComponent<FPSGunRotation>();
		Obj("EnemyLookAt", null, 0, 1.5f, 0);

		// The HUD: its own camera high above the world, its buttons in front of it.
		GameObject hud = Obj("HUDCamera", null, 0, 1000, 0);
		// Stored under both spellings, so a field named either HudCamera or HUDCamera, in any
		// script wired from here on, receives this camera.
		shared["HudCamera"] = shared["HUDCamera"] = hud.AddComponent<Camera>();
		GameObject headShot = Obj("HeadShotImage", hud, 0, 3, 10, active: false);
		headShot.AddComponent<Renderer>();
		shared["HeadShotImage"] = headShot;
		Wire(Button("FireButton", hud, 8, -3.5f, 10, "Striker").AddComponent<FireButtonScript>());
		// This is wired before Layer stores PauseLayer and the other layers, so none of those
		// layers can reach this script through Wire.
		Wire(Button("PauseButton", hud, -9, 4.5f, 10, "PauseButton").AddComponent<PauseScript>());
		TextMesh ammo = Text("GunReloadText", hud, -8, -4.5f, 10);
		ammo.gameObject.AddComponent<GunReloadTextScript>().GunReloadText = ammo;
		GameObject healthBar = Obj("HealthBar", hud, -5, 4.5f, 10);
		healthBar.AddComponent<Renderer>();
		healthBar.AddComponent<HealthBarManager>();

		GunFireScriptSniper sniper = Gun<GunFireScriptSniper>("SniperGun", view);
		GunFireScriptAK47 ak47 = Gun<GunFireScriptAK47>("AK47Gun", view);
		GunSelectionScript selection = Wire(Button("GunSelectionButton", hud, 8, 0, 10, "GunSelectionButton").AddComponent<GunSelectionScript>());
		// Seven slots, all left at the enum's default value.
		selection.Guns = new GUN_TYPE[7];
		selection.SniperGun = sniper.gameObject;
		selection.M4A1Gun = Gun<GunFireScriptM4A1>("M4A1Gun", view).gameObject;
		selection.AK47Gun = ak47.gameObject;
		selection.HKGun = Gun<GunFireScriptHK>("HKGun", view).gameObject;
		selection.M9Gun = Gun<GunFireScriptM9>("M9Pistol", view).gameObject;
		// "Rocket_Launcher" is found by name whichever gun is in hand, so it stays active and the selection shows its model.
		GameObject launcher = Gun<GunFireScriptRocketLauncher>("Rocket_Launcher", view).gameObject;
		launcher.SetActive(true);
		selection.RocketLauncher = Obj("RocketLauncherModel", launcher, active: false);
		// GetField needs each name to be a public field of GunSelectionScript. For a misspelt name
		// it returns null and the SetValue call throws. All seven objects share the spot (5, 0,
		// 10) and start inactive.
		foreach (string image in new[] { "AK47Image", "HKImage", "M4A1Image", "SniperImage", "M9Image", "RocketLauncherImage", "ZoomLayer" })
			typeof(GunSelectionScript).GetField(image).SetValue(selection, Obj(image, hud, 5, 0, 10, active: false));
		// Barrels and both particle systems are set after Wire by hand. FxMuzzle holds a
		// ParticleSystem, not a GameObject, so Wire's Muzzle rule does not fill it.
		MiniGunRotation minigun = Wire(ak47.gameObject.AddComponent<MiniGunRotation>());
		minigun.Barrels = Obj("Barrels", ak47.gameObject).transform;
		minigun.FxShells = Particles("Shells", ak47.gameObject);
		minigun.FxMuzzle = Particles("MinigunFlash", ak47.gameObject);

		ZoomButtonScript zoom = Wire(Button("ZoomButton", hud, 8, 3.5f, 10, "ZoomButton").AddComponent<ZoomButtonScript>());
		// The selection script was wired before this button existed, so it is linked here by hand.
		selection.ZoomButton = zoom.gameObject;
		zoom.SniperGun = sniper.gameObject;
		zoom.EmptySniperGun = Gun<GunFireEmptySniperScript>("EmptyGun", view).gameObject;
		zoom.CrossHairSmall = Obj("CrossHairSmall", hud, 0, 0, 10);
		zoom.CrossHairSmall.AddComponent<CrossHairAdjutmentScript>();
		zoom.CrossHairLarge = Obj("CrossHairLarge", hud, 0, 0, 10, active: false);
		zoom.CrossHairSelection = Obj("CrossHairSelection", hud, 0, 0, 10);
		CrossHairSelectionScript crossHairs = zoom.CrossHairSelection.AddComponent<CrossHairSelectionScript>();
		crossHairs.CrossHairRed = Obj("CrossHairRed", hud, 0, 0, 10, active: false);
		// The green crosshair is a single object shared by the zoom and crosshair-selection
		// scripts; of the four crosshairs, only the small one and the green one start visible.
		crossHairs.CrossHairGreen = zoom.CrossHairGreen = Obj("CrossHairGreen", hud, 0, 0, 10);

		GameObject pauseLayer = Layer("PauseLayer", hud, "ResumeButton", "RetryButton", "HomeButton", "RateButton");
		// Wired after Layer stored PauseLayer, so this script can receive the pause layer, but not
		// the game-over layer, which does not exist yet.
		Wire(pauseLayer.AddComponent<PauseOrGameOverLayerScript>());
		GameObject gameOverLayer = Layer("GameOverLayer", hud, "GameOverRetryButton", "HomeButton", "RateButton");
		Wire(gameOverLayer.AddComponent<PauseOrGameOverLayerScript>());
		GameOverScoreScript score = gameOverLayer.AddComponent<GameOverScoreScript>();
		score.ScoreText = Text("Score", gameOverLayer);
		score.BestScore = Text("BestScore", gameOverLayer);
		GameObject levelCompleteLayer = Layer("LevelCompleteLayer", hud, "ContinueGame", "HomeButton");
		Wire(levelCompleteLayer.AddComponent<LevelCompleteLayerScript>());
		LevelCompletionTextScript levelTexts = levelCompleteLayer.AddComponent<LevelCompletionTextScript>();
		// Each public TextMesh field gets its own TextMesh child, named after the field and placed
		// at the layer's origin.
		foreach (FieldInfo f in typeof(LevelCompletionTextScript).GetFields().Where(f => f.FieldType == typeof(TextMesh))) f.SetValue(levelTexts, Text(f.Name, levelCompleteLayer));
		GameObject missionCompleteLayer = Layer("MissionCompleteLayer", hud, "ContinueGamewithNewMission", "HomeButton");
		Wire(missionCompleteLayer.AddComponent<MissionCompleteLayerScript>());
		MissionCompletionTextScript missionTexts = missionCompleteLayer.AddComponent<MissionCompletionTextScript>();
		foreach (FieldInfo f in typeof(MissionCompletionTextScript).GetFields().Where(f => f.FieldType == typeof(TextMesh))) f.SetValue(missionTexts, Text(f.Name, missionCompleteLayer));

		// Soldiers take spawn points: the first is in range of the player, the others beyond.
		EnemyPositionController positions = Obj("EnemySoldierPositions").AddComponent<EnemyPositionController>();
		// Six points from z 35 to z 130, alternating sides. Index 0 sits at (-10, 0, 35), index 1
		// at (10, 0, 70), index 2 at (-10, 0, 85), and so on.
		Transform[] points = new[] { 35f, 70f, 85f, 100f, 115f, 130f }.Select((z, i) => Obj("SpawnPoint" + i, positions.gameObject, i % 2 == 0 ? -10 : 10, 0, z).transform).ToArray();
		// All five levels get the same array object, so changing an entry for one level changes it
		// for every level.
		positions.EnemySoldierInitialPositions = positions.EnemyLevel2Positions = positions.EnemyLevel3Positions = points;
		positions.EnemyLevel4Positions = positions.EnemyLevel5Positions = points;
		shared["TrainingEnemyPosition"] = Obj("TrainingEnemyPosition", null, 0, 0, 25);
		GameObject fighter = CivilFighter("CivilFighter");
		// There are two fighters with the same name. The first stays in the scene as the target of
		// the label and the sound below; the second becomes the shared EnemySoldierPrefab for the
		// soldiers and controller wired after it.
		shared["EnemySoldierPrefab"] = Prefab(CivilFighter("CivilFighter"));
		Soldier<EnemySoldierScript>("EnemySoldier");
		Soldier<AnimatedSoldierVIEW>("AnimatedSoldier");
		// The controller updates after the soldiers, so a level ends with the kill that ends it counted.
		Wire(Obj("GameController").AddComponent<GameControllerScript>());

		GameObject minimap = Obj("MiniMapCamera", null, 0, 100, 0);
		minimap.transform.localEulerAngles = new Vector3(90, 0, 0);
		// The minimap camera starts disabled, and its two scripts are not wired.
		minimap.AddComponent<Camera>().enabled = false;
		minimap.AddComponent<MiniMapScript>();
		minimap.AddComponent<MinimapCameraScript>().Player = player;
		EnmeyHealthBar label = Obj("EnemyHealthLabel").AddComponent<EnmeyHealthBar>();
		label.Target = fighter.transform;
		label.gameObject.AddComponent<TextMesh>().text = "enemy";
		EnemyBackgroundSound enemySound = Obj("EnemyBackgroundSound").AddComponent<EnemyBackgroundSound>();
		enemySound.Target = fighter;
		enemySound.Player = player;

		// PlayerPrefs.GetInt reads a missing key as 0, so the vehicles are built unless training
		// has been saved as 1.
		if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING) == 1) return;
		// Mission levels: three vehicles on paths that reach the player in about a minute.
		GameObject jeep = Vehicle("lowpoly jeep", "EnemyJeep", 5f, new Vector3(3, 2, 5), new Vector3(-30, 0, 300), new Vector3(0, 0, 6));
		jeep.AddComponent<StopJeepMovement>();
		jeep.AddComponent<JeepEnemyFiring>();
		// The wheel is the jeep's child, so it moves with the jeep while TyreRotation turns its
		// own transform.
		GameObject wheel = Obj("Wheel", jeep, 1.2f, 0.4f, 1.5f);
		wheel.AddComponent<TyreRotation>().wheel = wheel.transform;
		GameObject tank = Vehicle("Tank", "tank", 4.7f, new Vector3(4, 3, 6), new Vector3(40, 0, 290), new Vector3(8, 0, 12));
		tank.AddComponent<StopTankMovement>();
		// The turret is nested two levels under the tank, at local height 1 on top of a body at
		// local height 1.
		GameObject turret = Obj("Turret", Obj("TankBody", tank, 0, 1, 0), 0, 1, 0);
		turret.AddComponent<tankMovement>().fire = Particles("TankShot", turret).gameObject;
		GameObject ship = Vehicle("GunShip", "GunShip", 4f, new Vector3(6, 3, 10), new Vector3(-80, 40, 260), new Vector3(15, 25, 45));
		HelliFiring guns = Obj("HelliGun", ship, 0, -1, 3).AddComponent<HelliFiring>();
		// Handed over directly, because the spark prefab was never stored in the shared table.
		guns.spark = spark;
		guns.bulletPosition = Obj("BulletPosition", guns.gameObject, 0, 0, 1);
	}

	/// <summary>
	/// Tagged MainCamera so that Camera.main finds it; the menu and shop scenes have no other
	/// camera.
	/// </summary>
	static Camera MainCamera() { return Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>(); }

	/// <summary>
	/// The position is set after parenting, so (x, y, z) is an offset from the parent. For example,
	/// FireButton at (8, -3.5, 10) under the HUD camera at (0, 1000, 0) sits at world (8, 996.5,
	/// 10).
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true) {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		// New objects start active, so true changes nothing here. False hides the object and its
		// children from Find, ray casts and Camera.main.
		go.SetActive(active);
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float z, string tag) {
		GameObject go = Obj(name, parent, x, y, z, tag);
		// Every button is the same 2.5 by 1.5 by 0.2 box. That box is the only thing a ray cast
		// can hit, and the tag tells the buttons apart.
		go.AddComponent<BoxCollider>().size = new Vector3(2.5f, 1.5f, 0.2f);
		return go;
	}

	static GameObject Layer(string name, GameObject hud, params string[] buttons) {
		GameObject layer = Obj(name, hud, 0, 0, 8, active: false);
		// Buttons run left to right, 3.5 apart, starting at x = -5. A fourth button, at x = 5.5,
		// is also dropped to y = -3; the pause layer's RateButton, for example, sits at (5.5, -3).
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], layer, i * 3.5f - 5, i == 3 ? -3 : 0, 0, buttons[i]);
		// Stored under the layer's name, so only scripts wired after this call can receive the
		// layer.
		shared[name] = layer;
		return layer;
	}

	static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		return Obj(name, parent, x, y, z).AddComponent<TextMesh>();
	}

	static void Coins(GameObject parent) {
		// With a null parent, as in the shop, the coin text sits at world (8, 4, 10).
		TextMesh coins = Text("Coins", parent, 8, 4, 10);
		coins.gameObject.AddComponent<EarnedCoinsScript>().EranedCoinsText = coins;
	}

	static ParticleSystem Particles(string name, GameObject parent) { return Obj(name, parent).AddComponent<ParticleSystem>(); }

	static GameObject Prefab(GameObject go) {
		EngineHost.MakePrefab(go);
		return go;
	}

	static T Gun<T>(string name, GameObject view) where T : MonoBehaviour {
		// Every gun starts inactive as a child of the view camera at offset (0.3, -0.3, 0.5), and
		// its script is wired with the shared table as it stands at that moment.
		GameObject gun = Obj(name, view, 0.3f, -0.3f, 0.5f, active: false);
		gun.AddComponent<Animation>();
		return Wire(gun.AddComponent<T>());
	}

	// A soldier that the guns can hit: the head and body colliders, the legs on the soldier itself.
	static GameObject CivilFighter(string name) {
		GameObject soldier = Soldier<CivilFighterEnemyScript>(name);
		soldier.tag = "EnemySoldier";
		// The legs' box is 0.9 high and centred 0.45 up, so it spans y 0 to 0.9 above the
		// soldier's position. The body box centres at 1.25 and the head box at 1.8.
		soldier.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.9f, 0.5f);
		soldier.GetComponent<BoxCollider>().center = new Vector3(0, 0.45f, 0);
		Obj("Head", soldier, 0, 1.8f, 0, "EnemySoldierHead").AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		Obj("Body", soldier, 0, 1.25f, 0, "EnemySoldierBody").AddComponent<BoxCollider>().size = new Vector3(0.7f, 0.7f, 0.5f);
		// The kill camera starts inactive and untagged, so Camera.main never picks it.
		soldier.GetComponent<CivilFighterEnemyScript>().CivilFighterCamera = Obj("KillCamera", soldier, 0, 2, -3, active: false).AddComponent<Camera>();
		GameObject bar = Obj("EnemyHealthBar", soldier, 0, 2.3f, 0);
		bar.AddComponent<Renderer>();
		bar.AddComponent<EnemyHealthBarManager>().Enemy = soldier;
		return soldier;
	}

	static GameObject Soldier<T>(string name) where T : MonoBehaviour {
		GameObject soldier = Obj(name);
		soldier.AddComponent<Animation>();
		Wire(soldier.AddComponent<T>());
		return soldier;
	}

	static GameObject Vehicle(string name, string tag, float speed, Vector3 size, params Vector3[] path) {
		// path[0] is both the start position and waypoint 0. The waypoints are root objects, so
		// they stay in place while the vehicle moves.
		GameObject vehicle = Obj(name, null, path[0].x, path[0].y, path[0].z, tag);
		vehicle.AddComponent<BoxCollider>().size = size;
		// The centre is raised by half the height so the box rests on the vehicle's position; the
		// jeep's 2-high box, for example, spans y 0 to 2.
		vehicle.GetComponent<BoxCollider>().center = new Vector3(0, size.y / 2, 0);
		hoMove mover = vehicle.AddComponent<hoMove>();
		mover.speed = speed;
		mover.waypoints = path.Select((p, i) => Obj(name + " waypoint " + i, null, p.x, p.y, p.z).transform).ToArray();
		ExplosionCarAndTank explosion = vehicle.AddComponent<ExplosionCarAndTank>();
		explosion.Fire = Obj("Fire", vehicle);
		explosion.explosion = Obj("Explosion", vehicle);
		return vehicle;
	}

	// Fills the Inspector fields that the scripts share by name: prefabs, cameras, the banner, sound and
	// animation clips named after their fields, and a particle child for each muzzle flash.
	static T Wire<T>(T script) where T : Component {
		// GetFields returns public fields only, so private fields are left empty. A shared value
		// wins over every other rule. A shared value of the wrong type makes SetValue throw. A
		// clip set is made only when the field's type has at least one single AnimationClip field.
		foreach (FieldInfo f in script.GetType().GetFields()) {
			object value;
			if (shared.TryGetValue(f.Name, out value)) f.SetValue(script, value);
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(GameObject) && f.Name.Contains("Muzzle")) f.SetValue(script, Particles(f.Name, script.gameObject).gameObject);
			else if (f.FieldType.GetFields().Any(c => c.FieldType == typeof(AnimationClip))) f.SetValue(script, Clips(f.FieldType));
		}
		return script;
	}

	static object Clips(Type type) {
		// Activator.CreateInstance needs a public parameterless constructor. For a struct, the
		// filled box is what gets returned.
		object clips = Activator.CreateInstance(type);
		foreach (FieldInfo f in type.GetFields()) {
			if (f.FieldType == typeof(AnimationClip)) f.SetValue(clips, new AnimationClip { name = f.Name });
			// Each array field gets five clips named after it with 0 to 4 appended; a field named
			// Run, for example, gets Run0 to Run4.
			if (f.FieldType == typeof(AnimationClip[])) f.SetValue(clips, Enumerable.Range(0, 5).Select(i => new AnimationClip { name = f.Name + i }).ToArray());
		}
		return clips;
	}
}
