/*
 * Builds the whole game scene in code, parenting every object with Make and adding one component
 * per helper call. Create runs in a fixed order: the inactive prefab holder comes first, because
 * the unit, bullet, explosion, surprise and sound prefabs are all parented to the shared static
 * prefabs field. Then come the controller objects, the windows, and the field and surprise
 * objects. CreateWindows returns the Game window's transform, and CreateField and CreateSurprise
 * hang the visible play objects under it. Object names matter beyond display: the click command
 * finds buttons by name, and the bullets find the ground and the tower by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the engine would load it from the scene file and prefabs:
/// the controllers, the windows with their buttons, the play field under the Game window, and the
/// prefabs. Art is left out; colliders get plain boxes.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The length of one simulated step. Program's wait command runs Math.Round(seconds /
	/// FrameTime) steps, so wait 1 gives 60 steps and wait 0.02 rounds 1.2 to 1 step.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	/// <summary>
	/// Each name yields two audio objects with a 1-second clip: one under SoundController and one
	/// under the prefab holder, which is the one added to SoundController.Sounds.
	/// </summary>
	static readonly string[] SoundNames =
	{
		"Ability_MassDeath", "Airplane_Crash", "Airplane_Fly", "Battle_Loose", "Battle_Win", "Boat_Engine",
		"Building_Dead", "Defender_Shoot", "Enemy_Death", "Enemy_Death0", "Enemy_Death1", "Enemy_Death2",
		"Enemy_Death3", "Enemy_Explosion", "Enemy_MarineShoot", "Enemy_ShootRocket", "Falling",
		"GameOver_CountScores", "Laser_Shoot", "Piano_Fall", "R2D2_Death", "Submarine_sonar", "Tank_Ride",
		"Terminator_Asta", "Terminator_BeBack", "Water_Splash"
	};

	/// <summary>
	/// Transform of the inactive "Prefabs" holder, set at the start of Create and read by every
	/// prefab helper. Objects under an inactive parent are inactive in Unity, so prefab scripts
	/// stay idle until copied with Instantiate.
	/// </summary>
	static Transform prefabs;

	/// <summary>Builds the scene, wakes it and runs its first frame, so every Start has run.</summary>
	public static void Build()
	{
		Engine.LoadScene(Create);
		Engine.Step(FrameTime);
	}

	static void Create()
	{
		// The holder is deactivated before any child is added, so no prefab below it becomes
		// active even for a moment.
		GameObject holder = Make("Prefabs", null, 0, 0);
		holder.SetActive(false);
		prefabs = holder.transform;

		var gameController = Make("GameController", null, 0, 0).AddComponent<GameController>();
		gameController.IsFreeVersion = true;
		gameController.Style = new GUIStyle();
		var units = Make("UnitsController", null, 0, 0).AddComponent<UnitsController>();
		Make("ChaptersController", null, 0, 0).AddComponent<ChaptersController>();
		Make("SettingsController", null, 0, 0).AddComponent<SettingsController>().SettingsData = new Settings();
		Make("StatisticsController", null, 0, 0).AddComponent<StatisticsController>().StatisticsData = new Statistics();

		// Sounds is replaced with a fresh list here, before SoundNames fills it, so it holds
		// exactly one prefab per name.
		var sound = Make("SoundController", null, 0, 0).AddComponent<SoundController>();
		sound.Sounds = new List<GameObject>();
		foreach (string name in SoundNames)
		{
			Audio(name, sound.transform, 1f);
			sound.Sounds.Add(Audio(name, prefabs, 1f));
		}
		var music = Make("MusicController", null, 0, 0).AddComponent<MusicController>();
		foreach (string name in new[] { "MainMenu", "Chapter0", "Chapter1" })
		{
			// Music clips are given 120 seconds against 1 second for sound effects; only the clip
			// length differs.
			Audio(name, music.transform, 120f);
		}

		// These service controllers get no fields; adding the component is all they need here.
		Make("FlurryController", null, 0, 0).AddComponent<FlurryController>();
		Make("GameCenterController", null, 0, 0).AddComponent<GameCenterController>();
		Make("ChartboostController", null, 0, 0).AddComponent<ChartboostController>();
		Make("MobileAppTracker", null, 0, 0).AddComponent<MobileAppTracker>();

		// The Windows root carries WindowsController, and every window below is one of its
		// children.
		Transform windows = Make("Windows", null, 0, 0).AddComponent<WindowsController>().transform;
		// The returned Game window is the parent of the play field and the surprise shadow and
		// borders, so they sit inside that window's object tree.
		Transform game = CreateWindows(windows);
		CreateField(game, units);
		CreateSurprise(game);
	}

	/// <summary>Makes every window with its buttons and returns the Game window.</summary>
	static Transform CreateWindows(Transform windows)
	{
		var main = Window<UIMainViewController>(windows, "Main");
		// A button's object name is what Program's click command compares against, searching only
		// the window currently shown. Typing click Play here finds this item, and a shared name
		// such as Back or Main in different windows does not clash.
		Button(main, "Play", "OnPlayButtonClick");
		Button(main, "MoreGames", "OnMoreGamesButtonClick");
		// The toggles are built with the generic Button, so they are tk2dUIItem subtypes wired the
		// same way and also stored on the window.
		main.SoundToggleControl = Button<tk2dUIToggleControl>(main, "Sound", "OnSoundButtonClick");
		main.MusicToggleControl = Button<tk2dUIToggleControl>(main, "Music", "OnMusicButtonClick");
		Button(main, "Achievements", "OnAchievementsButtonClick");
		Button(main, "Leaderboards", "OnLeaderboardsButtonClick");

		var chapters = Window<UIChaptersViewController>(windows, "Chapters");
		chapters.ChapterButtons = new List<tk2dUIItem>();
		for (int i = 0; i < 3; i++)
		{
			// The third chapter is drawn locked and has no handler.
			tk2dUIItem item = Button(chapters, "Chapter" + i, i < 2 ? "OnChapterButtonClick" + i : null);
			// ChapterNumber is zero-based, matching the loop index: the button named Chapter0
			// carries 0.
			var chapterButton = item.gameObject.AddComponent<UIChapterButton>();
			chapterButton.ChapterNumber = i;
			chapterButton.DoneSprite = Make("Done", item.transform, 0, 0).AddComponent<tk2dSprite>();
			chapterButton.BorderSprite = Make("Border", item.transform, 0, 0).AddComponent<tk2dSprite>();
			chapterButton.LockedSprite = Make("Locked", item.transform, 0, 0).AddComponent<tk2dSprite>();
			chapters.ChapterButtons.Add(item);
		}
		Button(chapters, "Back", "OnBackButtonClick");

		var stages = Window<UIStagesViewController>(windows, "Stages");
		// Thirty buttons named Stage1 to Stage30 share one handler, and their list index is the
		// zero-based stage, so click Stage1 gives IndexOf 0 and StartStage(0).
		stages.StageButtons = Enumerable.Range(1, 30).Select(i => Button(stages, "Stage" + i, "OnStageButtonClick")).ToList();
		Button(stages, "Back", "OnBackButtonClick");

		var game = Window<UIGameViewController>(windows, "Game");
		Button(game, "Pause", "OnPauseButtonClick");
		game.Tutorial = Button(game, "Tutorial", "OnTutorialButtonClick").gameObject;
		game.TiltTutorial = Button(game, "TiltTutorial", "OnTiltTutorialButtonClick").gameObject;
		// TiltTutorial starts hidden, while Tutorial and the Surprise button stay active.
		game.TiltTutorial.SetActive(false);
		game.SurpriseButton = Button(game, "Surprise", "OnEnableSurpriseClick").gameObject;
		game.DeathBar = Make("DeathBar", game.transform, 0, 0).AddComponent<tk2dUIProgressBar>();
		game.ChapterTextMesh = Make("ChapterText", game.transform, 0, 0).AddComponent<tk2dTextMesh>();
		game.StageTextMesh = Make("StageText", game.transform, 0, 0).AddComponent<tk2dTextMesh>();

		var pause = Window<UIPauseViewController>(windows, "Pause");
		Button(pause, "Main", "OnMainButtonClick");
		Button(pause, "Continue", "OnContinueButtonClick");
		Button(pause, "Restart", "OnRestartButtonClick");
		pause.SoundToggleControl = Button<tk2dUIToggleControl>(pause, "Sound", "OnSoundButtonClick");
		pause.MusicToggleControl = Button<tk2dUIToggleControl>(pause, "Music", "OnMusicButtonClick");

		var win = Window<UIWinViewController>(windows, "Win");
		Button(win, "Main", "OnMainButtonClick");
		Button(win, "Restart", "OnRestartButtonClick");
		win.NextButton = Button(win, "Next", "OnNextButtonClick");
		win.NextChapterButton = Button(win, "NextChapter", "OnNextChapterButtonClick");

		var loose = Window<UILooseViewController>(windows, "Loose");
		Button(loose, "Main", "OnMainButtonClick");
		Button(loose, "Restart", "OnRestartButtonClick");

		var buy = Window<UIBuyViewController>(windows, "Buy");
		Button(buy, "Main", "OnMainButtonClick");
		Button(buy, "Buy", "OnBuyButtonClick");

		// The Preloader window gets no buttons, so no click command can match anything while it is
		// shown.
		Window<UIPreloaderViewController>(windows, "Preloader");
		return game.transform;
	}

	/// <summary>
	/// The tower stands at the left; units come from the right on the ground and sea
	/// rows (y -0.75 and -0.8) or the air row (y 1.2) and stop between x -1.2 and 2.4.
	/// </summary>
	static void CreateField(Transform game, UnitsController units)
	{
		// The name "Ground" is what BazookaBullet and TankBullet look for. The 40 by 0.2 solid box
		// centred at y -1 has its top surface at y -0.9.
		GameObject ground = Make("Ground", game, 0, -1f);
		Box(ground, 40f, 0.2f, false);

		// The tower's 0.6 by 1 box spans x -2.8 to -2.2 and y -0.9 to 0.1, so it stands on the
		// ground's top. TankBullet damages it only because its collider's name contains "Tower".
		GameObject tower = Make("Tower", game, -2.5f, -0.4f);
		Box(tower, 0.6f, 1f, false);
		units.Tower = tower.AddComponent<Tower>();
		units.Tower.ProgressBar = Make("Bar", tower.transform, 0, 0.6f).AddComponent<tk2dUIProgressBar>();

		// The Defender's 0.5 box, centred at y 0.35, spans y 0.1 to 0.6 and rests on the tower's
		// top at y 0.1.
		GameObject defenderObject = Make("Defender", game, -2.5f, 0.35f);
		Box(defenderObject, 0.5f, 0.5f, false);
		Defender defender = units.Defender = defenderObject.AddComponent<Defender>();
		defender.HP = 100;
		defender.Damage = 10;
		defender.Bazooka = Make("Bazooka", defender.transform, 0, 0).transform;
		defender.Dragger = Make("Dragger", defender.transform, 0, 0).transform;
		// The trajectory line and the shooting point share one offset, placing both at (-2.3, 0.4)
		// beside the Defender.
		defender.TrajectoryRenderer = Make("Trajectory", defender.transform, 0.2f, 0.05f).AddComponent<LineRenderer>();
		defender.ShootingPoint = Make("ShootingPoint", defender.transform, 0.2f, 0.05f).transform;
		// The rocket is built with a dynamic body, so gravity bends its flight. Its explosion gets
		// a 0.8 trigger box, so the blast can touch units.
		defender.BazookaBulletPrefab = CreateBullet<BazookaBullet>("BazookaBullet", true);
		defender.BazookaBulletPrefab.BazookaBulletExplodePrefab = Explosion<BazookaBulletExplode>("BazookaBulletExplode", 0.8f);

		// The null at index 0 makes each spawn point's index equal a unit type number, the same
		// numbering as the Units list from CreateUnits.
		units.SpawnPoints = new List<Transform> { null };
		for (int type = 1; type <= 15; type++)
		{
			// Every spawn point is at x 3.5. Types 13 to 15 (Helicopter, Airplane, Ufo) sit at y
			// 1.2, types 8 to 12 (NavalMine to Submarine) at y -0.8, and types 1 to 7 at y -0.75;
			// for example, type 10, the Ship, gets y -0.8.
			units.SpawnPoints.Add(Make("SpawnPoint" + type, game, 3.5f, type >= 13 ? 1.2f : type >= 8 ? -0.8f : -0.75f).transform);
		}
		units.StopPoints = new List<StopPoint>();
		for (int i = 0; i < 10; i++)
		{
			// Ten stop points, 0.4 apart: i = 0 gives x -1.2 and i = 9 gives x 2.4.
			units.StopPoints.Add(Make("StopPoint" + i, game, -1.2f + 0.4f * i, -0.75f).AddComponent<StopPoint>());
		}
		// All three targets lie inside the tower's box, which spans x -2.8 to -2.2 and y -0.9 to
		// 0.1.
		units.ShootingTargets = new List<Transform>
		{
			Make("ShootingTarget0", game, -2.5f, -0.1f).transform,
			Make("ShootingTarget1", game, -2.45f, -0.4f).transform,
			Make("ShootingTarget2", game, -2.4f, -0.7f).transform
		};
		units.StartShootingPoint = Make("StartShootingPoint", game, 2f, -0.75f).transform;
		// ActiveUnits starts empty; only the prefabs in Units exist at build time.
		units.ActiveUnits = new List<Unit>();
		units.Units = CreateUnits();
	}

	static void CreateSurprise(Transform game)
	{
		// The controller sits at the scene root, while its shadow and borders are children of the
		// Game window.
		var surprise = Make("SurpriseController", null, 0, 0).AddComponent<SurpriseController>();
		surprise.Shadow = Make("Shadow", game, 0, -0.6f);
		surprise.ShadowSprite = Make("ShadowSprite", surprise.Shadow.transform, 0, 0);
		surprise.Shadow.SetActive(false);
		surprise.LeftBorder = Make("LeftBorder", game, -1.5f, -0.6f).transform;
		surprise.RightBorder = Make("RightBorder", game, 3f, -0.6f).transform;
		// One blast-size-1.5 explosion prefab is shared by all six surprises, and its trigger box
		// is larger than the rocket's 0.8.
		var nuke = Explosion<BazookaBulletExplode>("NukeExplode", 1.5f);
		surprise.Surprises = new List<Surprise>();
		for (int i = 0; i < 6; i++)
		{
			GameObject go = Make("Surprise" + i, prefabs, 0, 0);
			Box(go, 0.3f, 0.3f, true);
			// A dynamic body with no kinematic flag, so each surprise falls under gravity once
			// copied.
			go.AddComponent<Rigidbody2D>();
			var item = go.AddComponent<Surprise>();
			item.BazookaBulletExplode = nuke;
			surprise.Surprises.Add(item);
		}
	}

	/// <summary>Index 0 is empty; the others follow the stage table's type numbers.</summary>
	static List<Unit> CreateUnits()
	{
		// The bullet and explosion prefabs below are each made once and shared by several unit
		// types.
		var tankBullet = CreateBullet<TankBullet>("TankBullet", true);
		// With a blast of 0 the explosion gets no collider and cannot touch anything. TankBullet
		// and MarineBullet take the tower's HP themselves.
		tankBullet.TankBulletExplodePrefab = Explosion<TankBulletExplode>("TankBulletExplode", 0);
		var marineBullet = CreateBullet<MarineBullet>("MarineBullet", false);
		marineBullet.MarineBulletExplodePrefab = Explosion<MarineBulletExplode>("MarineBulletExplode", 0);
		var tankBulletExplode = tankBullet.TankBulletExplodePrefab;
		var tankExplode = Explosion<TankExplode>("TankExplode", 0);

		var marine = CreateMarine(prefabs, "MarineUnit", marineBullet);

		// The arguments are hp, damage, speed and shotDelay: 30 HP, 5 damage, speed 0.4 and a
		// 3-second delay here.
		var tank = CreateUnit<Tank>("Tank", 30, 5, 0.4f, 3f);
		tank.BulletPrefab = tankBullet;
		tank.Barrel = Make("Barrel", tank.transform, -0.1f, 0.1f).transform;
		tank.TankExplodePrefab = tankExplode;
		tank.DamageSmoke = Make("DamageSmoke", tank.transform, 0, 0.1f);
		tank.TrailsmokeSlower = Make("TrailsmokeSlower", tank.transform, 0.15f, 0);

		var zombie = CreateUnit<Zombie>("Zombie", 15, 10, 0.3f, 2f);
		zombie.UnitAnimator = zombie.gameObject.AddComponent<Animator>();
		zombie.BulletPrefab = marineBullet;
		zombie.GunRigidbody2D = Body("Gun", zombie.transform);
		zombie.TankBulletExplode = tankBulletExplode;

		var kamikadze = CreateUnit<Kamikadze>("Kamikadze", 10, 0, 0.6f, 2f);
		kamikadze.UnitAnimator = kamikadze.gameObject.AddComponent<Animator>();
		kamikadze.GunRigidbody2D = Body("Gun", kamikadze.transform);
		kamikadze.FlagRigidbody2D = Body("Flag", kamikadze.transform);
		kamikadze.TankBulletExplode = tankBulletExplode;

		var robot = CreateUnit<Robot>("Robot", 25, 3, 0.4f, 2f);
		robot.BulletPrefab = marineBullet;
		robot.DamageSmoke = Make("DamageSmoke", robot.transform, 0, 0.1f);
		// The Robot, Helicopter and Ufo smoke objects start hidden, while the Tank, Cutter and
		// Ship smoke objects are left active.
		robot.DamageSmoke.SetActive(false);

		var terminator = CreateUnit<Terminator>("Terminator", 30, 3, 0.4f, 2f);
		terminator.UnitAnimator = terminator.gameObject.AddComponent<Animator>();
		terminator.BulletPrefab = marineBullet;
		terminator.GunRigidbody2D = Body("Gun", terminator.transform);

		var r2d2 = CreateUnit<R2D2>("R2D2", 20, 0, 0.4f, 2f);
		r2d2.BulletPrefab = tankBullet;
		r2d2.TankExplodePrefab = tankExplode;
		r2d2.Barier = Make("Barier", r2d2.transform, 0, 0);
		// The barrier object starts hidden.
		r2d2.Barier.SetActive(false);

		var mine = CreateUnit<NavalMine>("NavalMine", 1, 0, 0.2f, 2f);
		mine.TankBulletExplode = tankBulletExplode;

		var cutter = CreateUnit<Cutter>("Cutter", 20, 4, 0.5f, 2f);
		cutter.BulletPrefab = tankBullet;
		cutter.Barrel = Make("Barrel", cutter.transform, -0.1f, 0.1f).transform;
		cutter.TankExplodePrefab = tankExplode;
		cutter.DamageSmoke = Make("DamageSmoke", cutter.transform, 0, 0.1f);

		var ship = CreateUnit<Ship>("Ship", 40, 5, 0.3f, 3f);
		ship.BulletPrefab = tankBullet;
		ship.Barrel = Make("Barrel", ship.transform, -0.1f, 0.1f).transform;
		ship.TankExplodePrefab = tankExplode;
		ship.DamageSmoke = Make("DamageSmoke", ship.transform, 0, 0.1f);
		ship.AdditionShootingPoint = Make("AdditionShootingPoint", ship.transform, 0.1f, 0.1f).transform;

		var boat = CreateUnit<SmallBoatOfMarines>("SmallBoatOfMarines", 1, 0, 0.4f, 2f);
		boat.TankExplodePrefab = tankExplode;
		boat.Marines = new[] { -0.1f, 0.1f }.Select(x =>
		{
			// Passing the boat as parent makes the two marines part of the boat prefab itself, at
			// local x -0.1 and 0.1, rather than separate objects under the holder.
			MarineUnit boatMarine = CreateMarine(boat.transform, "Marine", marineBullet);
			boatMarine.transform.localPosition = new Vector3(x, 0.1f, 0);
			// A marine in the boat holds its own place, so it rides along and shoots.
			boatMarine.StopPoint = boatMarine.gameObject.AddComponent<StopPoint>();
			return boatMarine.gameObject;
		}).ToArray();

		// The torpedo is a Unit prefab under the holder, but it is reached only through
		// Submarine.TorpedoPrefab and is absent from the Units list.
		var torpedo = CreateUnit<Torpedo>("Torpedo", 5, 0, 0.5f, 2f);
		torpedo.TankBulletExplode = tankBulletExplode;
		var submarine = CreateUnit<Submarine>("Submarine", 30, 0, 0.3f, 4f);
		submarine.TorpedoPrefab = torpedo;
		submarine.Barrel = Make("Barrel", submarine.transform, -0.1f, 0).transform;
		submarine.TankExplodePrefab = tankExplode;

		var helicopter = CreateUnit<Helicopter>("Helicopter", 20, 2, 0.5f, 2f);
		helicopter.BulletPrefab = marineBullet;
		helicopter.Barrel = Make("Barrel", helicopter.transform, -0.1f, 0).transform;
		helicopter.BulletExplodePrefab = marineBullet.MarineBulletExplodePrefab;
		helicopter.SelfExplodePrefab = tankBulletExplode;
		helicopter.DamageSmoke = Make("DamageSmoke", helicopter.transform, 0, 0.1f);
		helicopter.DamageSmoke.SetActive(false);

		// Speed 1 is the highest in this list; every other unit moves between 0.2 and 0.6.
		var airplane = CreateUnit<Airplane>("Airplane", 10, 10, 1f, 2f);
		airplane.BulletPrefab = tankBullet;
		airplane.Barrel = Make("Barrel", airplane.transform, 0, -0.1f).transform;
		airplane.TankExplodePrefab = tankExplode;
		// Its Start is empty, so this rim stays: the bomb leaves the shooting point (x -0.15) over the tower at x -2.5.
		airplane.StartShootingRim = -2.35f;

		var ufo = CreateUnit<Ufo>("Ufo", 30, 3, 0.5f, 2f);
		ufo.BulletPrefab = marineBullet;
		ufo.SelfExplodePrefab = tankBulletExplode;
		ufo.DamageSmoke = Make("DamageSmoke", ufo.transform, 0, 0.1f);
		ufo.DamageSmoke.SetActive(false);

		// The order must match the SpawnPoints indexes: position 13 is Helicopter, so it spawns on
		// the y 1.2 row.
		return new List<Unit> { null, marine, tank, zombie, kamikadze, robot, terminator, r2d2, mine, cutter, ship, boat, submarine, helicopter, airplane, ufo };
	}

	/// <summary>
	/// The parent parameter lets the same marine prefab be built standalone under the holder or
	/// nested inside the boat.
	/// </summary>
	static MarineUnit CreateMarine(Transform parent, string name, MarineBullet bullet)
	{
		var marine = CreateUnit<MarineUnit>(name, 10, 2, 0.5f, 2f, parent);
		marine.UnitAnimator = marine.gameObject.AddComponent<Animator>();
		marine.BulletPrefab = bullet;
		marine.GunRigidbody2D = Body("Gun", marine.transform);
		return marine;
	}

	/// <summary>A unit prefab: a trigger box, a kinematic body and a shooting point.</summary>
	static T CreateUnit<T>(string name, int hp, int damage, float speed, float shotDelay, Transform parent = null) where T : Unit
	{
		// A null parent means the prefab holder.
		GameObject go = Make(name, parent ?? prefabs, 0, 0);
		Box(go, 0.3f, 0.3f, true);
		// A kinematic body ignores gravity and forces, so the unit moves only where its own code
		// puts it.
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		var unit = go.AddComponent<T>();
		unit.HP = hp;
		unit.Damage = damage;
		unit.Speed = speed;
		unit.ShotDelay = shotDelay;
		// The shooting point sits on the unit's left side, toward the tower; Airplane's rim value
		// is worked out from this -0.15 offset.
		unit.ShootingPointTransform = Make("ShootingPoint", go.transform, -0.15f, 0.05f).transform;
		return unit;
	}

	static T CreateBullet<T>(string name, bool falls) where T : Bullet
	{
		GameObject go = Make(name, prefabs, 0, 0);
		Box(go, 0.15f, 0.15f, true);
		// Only falling bullets get a dynamic body. MarineBullet has none and moves itself in
		// Update.
		if (falls)
		{
			go.AddComponent<Rigidbody2D>();
		}
		return go.AddComponent<T>();
	}

	/// <summary>An explosion prefab with its sprite animator; one that hurts gets a trigger box.</summary>
	static T Explosion<T>(string name, float blast) where T : Component
	{
		GameObject go = Make(name, prefabs, 0, 0);
		go.AddComponent<tk2dSpriteAnimator>();
		// A blast of 0 or less adds no collider, so the explosion only plays its sprite animation.
		if (blast > 0)
		{
			Box(go, blast, blast, true);
		}
		return go.AddComponent<T>();
	}

	static Rigidbody2D Body(string name, Transform parent)
	{
		var body = Make(name, parent, 0.05f, 0.05f).AddComponent<Rigidbody2D>();
		// A kinematic child body, kept in place by its parent unit.
		body.isKinematic = true;
		return body;
	}

	static T Window<T>(Transform windows, string name) where T : UIViewController
	{
		return Make(name, windows, 0, 0).AddComponent<T>();
	}

	static tk2dUIItem Button(UIViewController window, string name, string method)
	{
		return Button<tk2dUIItem>(window, name, method);
	}

	static T Button<T>(UIViewController window, string name, string method) where T : tk2dUIItem
	{
		var item = Make(name, window.transform, 0, 0).AddComponent<T>();
		// The click sends the named method to the window's object. A null name, as on the third
		// chapter button, leaves the item without a handler.
		item.sendMessageTarget = window.gameObject;
		item.SendMessageOnClickMethodName = method;
		return item;
	}

	static GameObject Audio(string name, Transform parent, float length)
	{
		var source = Make(name, parent, 0, 0).AddComponent<AudioSource>();
		// The clip carries only a name and a length, which is all these objects need.
		source.clip = new AudioClip { name = name, length = length };
		return source.gameObject;
	}

	static void Box(GameObject go, float width, float height, bool trigger)
	{
		var box = go.AddComponent<Collider2D>();
		// A plain Collider2D sized as a box. Triggers (units, bullets, surprises, blasts) report
		// contacts without pushing, while ground, tower and Defender are solid.
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static GameObject Make(string name, Transform parent, float x, float y)
	{
		var go = new GameObject(name);
		// The parent is set before the position, so x and y are offsets from the parent. For
		// example, the tower's Bar at (0, 0.6) under the tower at (-2.5, -0.4) ends at (-2.5,
		// 0.2), since the Windows root and Game window both stay at the origin.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}
}
