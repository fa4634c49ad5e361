/*
 * Builds each scene's objects by name when Engine loads it, with scripts attached and fields
 * wired; an unknown name builds an empty scene. Every object made here joins Engine.objects
 * through GameObject's constructor. Button wires a tk2dButton to send a method name to one object,
 * so a single script answers several buttons. Zone adds the Collider that Program's enter command
 * requires. GamePlay also refills carColliders, which Program uses to tell a zone which car
 * entered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of the three scenes with src/'s scripts on them and their fields wired. Panels
/// and buttons start where src/'s tweens take them from.
/// </summary>
static class Scenes
{
	/// <summary>
	/// The collider object of each car, which drives into trigger zones for it.
	/// </summary>
	internal static Dictionary<GameObject, Collider> carColliders = new Dictionary<GameObject, Collider>();

	internal static void Build(string scene)
	{
		if (scene == "0_MainMenu")
		{
			MainMenu();
		}
		else if (scene == "1_Levels")
		{
			Levels();
		}
		else if (scene == "2_GamePlay")
		{
			GamePlay();
		}
	}

	/// <summary>
	/// The position goes through localPosition, which in this engine is the same field as position.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		o.tag = tag;
		return o;
	}

	/// <summary>
	/// The message names a method on any of the target's components, looked up by name, public or
	/// private, when the button is pressed.
	/// </summary>
	static GameObject Button(string name, GameObject target, string message, float x = 0, float y = 0)
	{
		GameObject o = Make(name, x, y);
		tk2dButton button = o.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return o;
	}

	static GameObject Zone(string name)
	{
		GameObject o = Make(name);
		o.AddComponent<Collider>();
		return o;
	}

	static void MainMenu()
	{
		GameObject menu = Make("MainMenu");
		menu.AddComponent<MainMenuEfftecs>();
		Button("Play", menu, "btnPlay", -2.6f, -10).AddComponent<jellyeffect>();
		Button("RateUs", menu, "btnRateUs", -0.75f, -10);
		Make("Dialog", -10);
		Button("Yes", menu, "btnYes");
		Button("No", menu, "btnNo");
	}

	static void Levels()
	{
		GameObject menu = Make("LevelsMenu");
		LevelsScript levels = menu.AddComponent<LevelsScript>();
		levels.Levels = new GameObject[8];
		levels.locks = new GameObject[8];
		// Index i holds Level(i + 1) and Lock(i + 1). Every level button starts inactive and every
		// lock active, and the tests show Level1 shown and Lock1 hidden once the scene has
		// started.
		for (int i = 0; i < 8; i++)
		{
			levels.Levels[i] = Button("Level" + (i + 1), menu, "btnLevel");
			levels.Levels[i].SetActive(false);
			levels.locks[i] = Make("Lock" + (i + 1));
		}
		Button("Left", menu, "leftBtnFunc");
		Button("Right", menu, "rightBtnFunc");
		levels.loadingMenu = Make("Loading", active: false);
		// The tests read loading progress from the ClipRect.width of Filling's clipped sprite.
		levels.filling = Make("Filling");
		levels.filling.AddComponent<tk2dClippedSprite>();
		Make("Spinner").AddComponent<LoopRotate>();
	}

	static void GamePlay()
	{
		GameObject timerBg = Make("TimerBg", 0, 4);
		GamePlayScript game = timerBg.AddComponent<GamePlayScript>();
		game.LPlay = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			game.LPlay[i] = Make("LPlay" + (i + 1), active: false);
		}
		game.army = new GameObject[0];
		// The map icons are in the same order as Player: bus first, truck second.
		game.PlayerMap = new GameObject[] { Make("BusMap", active: false), Make("TruckMap", active: false) };
		game.Map = Make("Map");
		Make("Timer").AddComponent<tk2dTextMesh>();
		foreach (string name in new string[] { "Gas", "Brake", "Steering Wheel" })
		{
			Make(name).AddComponent<Image>();
		}
		Button("Pause", timerBg, "btnPause", 0, 4);
		Make("Pause_menu", -10);
		foreach (string name in new string[] { "GameOver", "TimeOver", "LevelComplete", "Win" })
		{
			Make(name, 0, 10);
		}
		Button("Resume", timerBg, "btnResume");
		Button("Menu", timerBg, "btnMenu");
		Button("Replay", timerBg, "btnReplay");
		Button("Next", timerBg, "btnNextLevel");
		RCCCarCamera camera = Make("RCCMainCamera").AddComponent<RCCCarCamera>();
		Make("KGFMapSystem").AddComponent<KGFMapSystem>();
		Zone("DeliveryPoint");

		GameObject fade = Make("Fade");
		fade_script fadeScript = fade.AddComponent<fade_script>();
		fadeScript.fadeImg = Make("FadeImg", active: false);
		fadeScript.fadeImg.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		fadeScript.gamePlayScript = timerBg;
		// Both cars' DeliveryPointScripts share these four troop objects in this order.
		GameObject[] troops = { Make("Load_army", active: false), Make("Unload_army", active: false), Make("Load_army1", active: false), Make("Unload_army1", active: false) };
		troops[0].AddComponent<LoadArmy>();
		troops[1].AddComponent<UnloadArmy>();
		troops[2].AddComponent<LoadArmy>();
		troops[3].AddComponent<UnloadArmy>();
		GameObject[] anims = { Make("Anim1"), Make("Anim2") };

		// Clearing drops the cars of an earlier gameplay build, whose objects left Engine.objects
		// when the scene was loaded again.
		carColliders.Clear();
		game.Player = new GameObject[] { Make("Military_Bus", tag: "Player"), Make("Missile_Truck", tag: "Player") };
		foreach (GameObject car in game.Player)
		{
			car.AddComponent<Rigidbody>();
			DeliveryPointScript delivery = car.AddComponent<DeliveryPointScript>();
			delivery.gamePlayScript = timerBg;
			delivery.fadeProcess = fade;
			delivery.load_army = troops[0];
			delivery.unload_army = troops[1];
			delivery.load_army1 = troops[2];
			delivery.unload_army1 = troops[3];
			delivery.anims = anims;
			car.AddComponent<CollisionScript>();
			// Each car gets its own collider object, kept apart from the car and named Colliders
			// for both cars. Program sends this object to a zone on enter.
			carColliders[car] = Make("Colliders", tag: "Player").AddComponent<Collider>();
		}

		// Cliff has no collider: hit needs only the gameover tag, not a collider.
		Make("Cliff", tag: "gameover");
		Zone("Water").AddComponent<WaterGameOver>().cam = camera;
		RockController rockController = Zone("RockZone").AddComponent<RockController>();
		rockController.rocks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The rocks start inactive at x 0, 5 and 10, y 20, tagged gameover.
			rockController.rocks[i] = Make("Rock" + (i + 1), 5 * i, 20, false, "gameover");
		}
		GameObject killRock = Make("KillRock");
		// BoxCollider derives from Collider, so Program's GetComponent<Collider> finds it and
		// enter works on KillRock.
		killRock.AddComponent<BoxCollider>();
		killRock.AddComponent<KillRock>()._rockController = rockController;
		Zone("GateZone").AddComponent<gateScript>().g_name = Make("Gate");
		Zone("StonesZone").AddComponent<stones>().pathar = Make("Pathar", active: false);
		Make("Arrow").AddComponent<Rotation>();
	}
}
