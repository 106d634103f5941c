// The game's scene and prefabs, built in code with the field values that the engine's inspector
// would give them; the start and the tests load the same one.
using System;
using UnityEngine;

public static class GameScene {
	// The limbs of a fighter, named as the scripts compare them, and their heights.
	public static readonly string[] limbs = { "Head", "L.Hand", "L.Arm", "L.Shoulder", "L.Foot", "L.Leg", "R.Hand", "R.Arm", "R.Shoulder", "R.Foot", "R.Leg" };
	static readonly float[] heights = { 1.8f, 0.9f, 1.2f, 1.5f, 0.1f, 0.5f, 0.9f, 1.2f, 1.5f, 0.1f, 0.5f };
	// The player's buttons, and where each lies as fractions of the screen: x, y, width, height.
	static readonly string[] buttons = { "walkbutton", "backbutton", "leftbutton", "rightbutton", "lpunchbutton", "rpunchbutton", "lkickbutton", "rkickbutton" };
	static readonly float[] places = { 0.1f, 0.3f, 0.1f, 0f, 0f, 0.15f, 0.2f, 0.15f, 0.7f, 0.3f, 0.85f, 0.3f, 0.7f, 0.1f, 0.85f, 0.1f };

	public static void  Load (){
		Engine.Reset();

		GameObject game = Child(null, "GAME", 0, 0, 0);
		GAMEMANAGER manager = Child(game, "GAMEMANAGER", 0, 0, 0).AddComponent<GAMEMANAGER>();
		manager.audio1 = Child(manager.gameObject, "game music", 0, 0, 0).AddComponent<AudioSource>();
		manager.audio2 = Child(manager.gameObject, "menu music", 0, 0, 0).AddComponent<AudioSource>();
		manager.audio3 = Child(manager.gameObject, "hit sound", 0, 0, 0).AddComponent<AudioSource>();
		manager.mainmenutexture = Blank("main menu");
		manager.disptexture = Blank("info screen");
		manager.keys = Blank("keys");
		manager.startposition1 = Child(game, "START1", -4, 0, 0);
		manager.startposition2 = Child(game, "START2", 4, 0, 0);
		Child(game, "BOX", 0, 0, 6).AddComponent<Rigidbody>();
		Child(game, "FLOOR", 0, 0, 0);

		FIGHTCONTROL player;
		manager.newplayer = Fighter("PLAYER", "TorsoPlayer", "PLAYER", 1, out player);
		player.win = Blank("win");
		player.lose = Blank("lose");
		for (int i = 0; i < buttons.Length; i++){
			GameObject button = Child(manager.newplayer, buttons[i], 0, 0, 0);
			button.AddComponent<GUITexture>();
			ButtonPress press = button.AddComponent<ButtonPress>();
			press.placex = places[2 * i];
			press.placey = places[2 * i + 1];
			press.sizex = 0.1f;
			press.sizey = 0.15f;
			typeof(FIGHTCONTROL).GetField(buttons[i]).SetValue(player, button);
		}
		for (int level = 1; level <= 5; level++){
			typeof(GAMEMANAGER).GetField("enemy" + level).SetValue(manager, Fighter("ENEMY" + level, "Torso", "COMPUTER", level, out _));
		}

		Application.isPlaying = true;
		GameObject camera = Child(null, "Main Camera", 0, 5, -10);
		camera.AddComponent<CAMERA>();
		camera.AddComponent<AdmobBanner>();
		GARBETROINTRO intro = Child(null, "INTRO", 0, 0, 0).AddComponent<GARBETROINTRO>();
		intro.garbetrotex = Blank("logo");
		intro.gamestart = game;
	}

	// An object of the scene by its path from a root, such as "ENEMY1(Clone)/Head".
	public static GameObject Find (string path){
		string[] names = path.Split('/', 2);
		Transform found = GameObject.Find(names[0])?.transform;
		if (found != null && names.Length > 1){
			found = found.Find(names[1]);
		}
		return found?.gameObject ?? throw new ArgumentException("no " + path + " in the scene");
	}

	// A prefab: a torso and, as its siblings, the eleven limbs on hinges and the belt.
	static GameObject Fighter (string prefab, string torsoName, string controller, int belt, out FIGHTCONTROL fight){
		GameObject root = Child(null, prefab, 0, 0, 0);
		GameObject torso = Body(root, torsoName, 0, 1);
		fight = torso.AddComponent<FIGHTCONTROL>();
		fight.controller = controller;
		for (int i = 0; i < limbs.Length; i++){
			GameObject limb = Body(root, limbs[i], limbs[i][0] == 'L' ? -0.3f : limbs[i][0] == 'R' ? 0.3f : 0, heights[i]);
			limb.AddComponent<HingeJoint>();
			limb.AddComponent<JOINTCONTROLER>().torso = torso;
			typeof(FIGHTCONTROL).GetField(limbs[i].Replace(".", "").ToLower()).SetValue(fight, limb);
		}
		fight.lfoot.rigidbody.mass = 5;
		fight.rfoot.rigidbody.mass = 5;
		GameObject beltObject = Child(root, "BELT", 0, 0.8f, 0);
		beltObject.AddComponent<Renderer>();
		beltObject.AddComponent<BELT>().level = belt;
		return root;
	}

	static GameObject Body (GameObject parent, string name, float x, float y){
		GameObject body = Child(parent, name, x, y, 0);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Renderer>();
		return body;
	}

	static GameObject Child (GameObject parent, string name, float x, float y, float z){
		GameObject child = new GameObject(name);
		child.transform.parent = parent?.transform;
		child.transform.position = new Vector3(x, y, z);
		return child;
	}

	static Texture Blank (string name){
		return new Texture { name = name };
	}
}
