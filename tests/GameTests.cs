/*
 * Drives the game through the engine's player loop as a device would: each test loads a fresh
 * scene, runs frames of 0.02 s, holds or taps a finger at pixel positions, reports contacts, and
 * then checks scripts' fields, hinge angles, drawn textures and playing sounds. Menu waits out the
 * intro, and Fight then taps the menu's left part and waits for the guard, so most tests start
 * from one of these two points. Objects are reached by name, or by ROOT(Clone)/CHILD paths, since
 * the scene holds copies of the prefabs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds static state, so the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	// Button centres in pixels, as GameScene lays them out.
	static readonly Vector2 walk = new Vector2(120, 180);
	/// <summary>
	/// The right button lies at fractions (0.2, 0.15) with size 0.1 × 0.15 of 800 × 480, so its
	/// corner is (160, 72) and its centre (200, 108).
	/// </summary>
	static readonly Vector2 turnRight = new Vector2(200, 108);
	static readonly Vector2 leftPunch = new Vector2(600, 180);
	static readonly Vector2 rightPunch = new Vector2(720, 180);
	static readonly Vector2 rightKick = new Vector2(720, 84);

	static void Run (int frames){
		for (int i = 0; i < frames; i++){
			Engine.Frame();
		}
	}

	// A finger held for some frames, then the frame on which it lifts.
	static void Hold (Vector2 place, int frames){
		Engine.finger = place;
		Run(frames);
		Engine.finger = null;
		// This extra frame sees the touch in the Ended phase.
		Run(1);
	}

	/// <summary>
	/// Two frames in all: one with the touch Began, one with it Ended.
	/// </summary>
	static void Tap (float x, float y){ Hold(new Vector2(x, y), 1); }

	// The intro has given way to the menu.
	static void Menu (){
		GameScene.Load();
		// 203 frames are 4.06 s, the same total after which the intro test finds INTRO gone and
		// GAMEMANAGER present.
		Run(203);
	}

	// Both fighters are past their first 20 steps and stand in guard.
	static void Fight (){
		Menu();
		// This point lies in the menu's left part, which starts a fight.
		Tap(100, 150);
		Run(45);
	}


	static T Script<T> (GameObject gameObject) where T : Component { return (T)gameObject.GetComponent(typeof(T)); }
	/// <summary>
	/// The copy of GAME keeps its children's names, so the manager is found as "GAMEMANAGER".
	/// </summary>
	static GAMEMANAGER Manager { get { return Script<GAMEMANAGER>(GameObject.Find("GAMEMANAGER")); } }
	static float Angle (string path){ return GameScene.Find(path).transform.hingeJoint.angle; }
	static bool Playing (string sound){ return Script<AudioSource>(GameObject.Find(sound)).isPlaying; }
	/// <summary>
	/// Each copied belt has its own material, so one level's colour never changes another's.
	/// </summary>
	static Color Belt (int level){ return GameScene.Find("ENEMY" + level + "(Clone)/BELT").transform.renderer.material.color; }
	static bool Drawn (string texture){ return Engine.drawn.Any(drawn => drawn.texture.name == texture); }

	// A fast hand on the enemy's head, then time for the next enemy to come and stand in guard.
	static void Kill (int level){
		// Speed 8 is above the 6 that the hits test shows is enough to kill with a hand on the
		// head.
		Engine.Contact(GameScene.Find("ENEMY" + level + "(Clone)/Head"), GameScene.Find("PLAYER(Clone)/R.Hand"), 8);
		Run(25);
	}

	[Fact]
	public void IntroFadesTheLogoInAndOutThenGivesWayToTheMenu (){
		GameScene.Load();
		Run(25);
		// Single asserts that the logo is the only texture drawn; its red channel serves as the
		// fade's brightness.
		float early = Engine.drawn.Single().color.r;
		Run(50);
		float middle = Engine.drawn.Single().color.r;
		Run(115);
		float late = Engine.drawn.Single().color.r;
		Assert.True(early < middle && late < middle, early + " " + middle + " " + late);
		Run(13);
		Assert.Null(GameObject.Find("INTRO"));
		Assert.NotNull(GameObject.Find("GAMEMANAGER"));
		Assert.True(Playing("menu music"));
	}

	[Fact]
	public void MenuStartsAFightFromItsLeftPart (){
		Menu();
		// A tap low on the right neither starts a fight nor opens the info screen.
		Tap(700, 50);
		Assert.Equal(1, Manager.mainmenu);
		Assert.Equal(0, Manager.dispmore);
		Tap(100, 150);
		Assert.True(Playing("game music"));
		Assert.False(Playing("menu music"));
		Assert.Equal(-4, GameScene.Find("PLAYER(Clone)/TorsoPlayer").transform.position.x);
		Assert.Equal(4, GameScene.Find("ENEMY1(Clone)/Torso").transform.position.x);
	}

	[Fact]
	public void InfoScreenOpensFromTheRightPartAndClosesFromTheTopQuarter (){
		Menu();
		Tap(600, 150);
		Assert.True(Drawn("info screen"));
		// Touch y counts from the bottom, so 300 lies under the top quarter (above 360 of 480) and
		// 400 lies inside it.
		Tap(600, 300);
		Assert.Equal(1, Manager.dispmore);
		Tap(600, 400);
		Assert.Equal(0, Manager.dispmore);
		Assert.False(Drawn("info screen"));
	}

	[Fact]
	public void ButtonsWalkTurnPunchAndKick (){
		Fight();
		Transform torso = GameObject.Find("TorsoPlayer").transform;
		Hold(walk, 10);
		Assert.Equal(0, Script<ButtonPress>(GameObject.Find("walkbutton")).buttonUse);
		float z = torso.position.z;
		Assert.True(z > 0.5f, "z " + z);
		// With the finger lifted, the walk stops: five more frames leave z unchanged.
		Run(5);
		Assert.Equal(z, torso.position.z);
		Hold(turnRight, 10);
		Assert.True(torso.forward.x > 0.1f);
		Hold(rightPunch, 20);
		Assert.InRange(Angle("PLAYER(Clone)/R.Arm"), 15, 21);
		Hold(rightKick, 20);
		Assert.InRange(Angle("PLAYER(Clone)/R.Leg"), 125, 136);
	}

	[Fact]
	public void JointsTurnToTheirTargetUnlessTheirHpIsGone (){
		Fight();
		// Standing in guard holds the left shoulder near -90 degrees.
		Assert.InRange(Angle("PLAYER(Clone)/L.Shoulder"), -91, -89);
		// With its hp at 0, the arm's hinge stops turning while the shoulder still turns for the
		// punch.
		Script<JOINTCONTROLER>(GameScene.Find("PLAYER(Clone)/L.Arm")).hp = 0;
		Run(1);
		float arm = Angle("PLAYER(Clone)/L.Arm");
		Hold(leftPunch, 20);
		Assert.Equal(arm, Angle("PLAYER(Clone)/L.Arm"));
		Assert.InRange(Angle("PLAYER(Clone)/L.Shoulder"), 40, 46);
	}

	[Fact]
	public void ComputerFighterTurnsWalksToThePlayerAndAttacks (){
		// A fixed seed makes Random.Range give the same choices on every run.
		UnityEngine.Random.seed = 1;
		Fight();
		FIGHTCONTROL enemy = Script<FIGHTCONTROL>(GameObject.Find("Torso"));
		Transform player = GameObject.Find("TorsoPlayer").transform;
		Assert.True(Vector3.Angle(enemy.transform.forward, player.position - enemy.transform.position) < 60);
		bool attacked = false;
		for (int i = 0; i < 300; i++){
			Run(1);
			// An action from 1 to 3 in any of the 300 frames (6 s) counts as an attack.
			attacked |= enemy.action >= 1 && enemy.action <= 3;
		}
		Assert.True(attacked);
		Assert.InRange(Vector3.Distance(enemy.transform.position, player.position), 1.8f, 2.2f);
		Assert.True(Vector3.Angle(enemy.transform.forward, player.position - enemy.transform.position) <= 11);
	}

	[Fact]
	public void HitsCountFromFastFeetOnTheTorsoAndFastHandsOnTheHead (){
		Fight();
		GameObject torso = GameScene.Find("PLAYER(Clone)/TorsoPlayer");
		FIGHTCONTROL player = Script<FIGHTCONTROL>(torso);
		// None of these count: a hand on the torso, a foot at speed 5, and the floor, which has no
		// rigidbody and so is not moved.
		Engine.Contact(torso, GameScene.Find("ENEMY1(Clone)/R.Hand"), 8);
		Engine.Contact(torso, GameScene.Find("ENEMY1(Clone)/L.Foot"), 5);
		Engine.Contact(torso, GameScene.Find("GAME(Clone)/FLOOR"), 0);
		Engine.Contact(GameScene.Find("PLAYER(Clone)/Head"), GameScene.Find("GAME(Clone)/FLOOR"), 0);
		Assert.Equal(3, player.hp);
		Assert.False(Playing("hit sound"));
		// A foot at speed 8 counts, taking hp from 3 to 2 and starting the hit sound.
		Engine.Contact(torso, GameScene.Find("ENEMY1(Clone)/L.Foot"), 8);
		Assert.Equal(2, player.hp);
		Assert.True(Playing("hit sound"));
		Engine.Contact(torso, GameScene.Find("ENEMY1(Clone)/R.Foot"), 8);
		Assert.Equal(1, player.alive);
		Engine.Contact(torso, GameScene.Find("ENEMY1(Clone)/L.Foot"), 8);
		Assert.Equal(0, player.alive);

		FIGHTCONTROL enemy = Script<FIGHTCONTROL>(GameObject.Find("Torso"));
		// Speed 5 on the head leaves the enemy alive, while 6 kills it.
		Engine.Contact(GameScene.Find("ENEMY1(Clone)/Head"), GameScene.Find("PLAYER(Clone)/L.Hand"), 5);
		Run(2);
		Assert.Equal(1, enemy.alive);
		Engine.Contact(GameScene.Find("ENEMY1(Clone)/Head"), GameScene.Find("PLAYER(Clone)/L.Hand"), 6);
		Run(1);
		Assert.Equal(0, enemy.alive);
	}

	[Fact]
	public void EachDeathRaisesTheLevelOnceAndTheNextEnemyComesAtTheFartherStart (){
		Fight();
		Assert.Equal(Color.white, Belt(1));
		Kill(1);
		Assert.Equal(2, Manager.level);
		Assert.Equal(4, GameScene.Find("ENEMY2(Clone)/Torso").transform.position.x);
		Assert.Equal(Color.yellow, Belt(2));
		// Moving the player to x 3 puts START2 nearer, so the next enemy should come at START1, at
		// x -4.
		GameObject.Find("TorsoPlayer").transform.position = new Vector3(3, 1, 0);
		Kill(2);
		Assert.Equal(3, Manager.level);
		Assert.Equal(-4, GameScene.Find("ENEMY3(Clone)/Torso").transform.position.x);
		Assert.Equal(Color.red, Belt(3));
		Kill(3);
		Assert.Equal(new Color(0.5f, 0.5f, 1), Belt(4));
		Kill(4);
		Assert.Equal(Color.black, Belt(5));
	}

	[Fact]
	public void BeatingTheFifthEnemyWinsAndSwingsThePlayersArms (){
		Fight();
		for (int level = 1; level <= 5; level++){
			Kill(level);
		}
		Assert.Equal(6, Manager.level);
		// The player plus all five enemies, so no defeated enemy was removed.
		Assert.Equal(6, GameObject.FindObjectsOfType(typeof(FIGHTCONTROL)).Length);
		Assert.True(Drawn("win"));
		float low = 0;
		float high = 0;
		for (int i = 0; i < 100; i++){
			Run(1);
			low = Math.Min(low, Angle("PLAYER(Clone)/L.Arm"));
			high = Math.Max(high, Angle("PLAYER(Clone)/L.Arm"));
		}
		// The failure message shows the widest swing seen in 100 frames.
		Assert.True(low < -125 && high > 125, low + " " + high);
		Assert.Equal(Angle("PLAYER(Clone)/L.Arm"), Angle("PLAYER(Clone)/R.Arm"));
		Assert.InRange(Angle("PLAYER(Clone)/L.Shoulder"), 85, 95);
		Assert.InRange(Angle("PLAYER(Clone)/R.Shoulder"), -95, -85);
	}

	[Fact]
	public void ADeadPlayerFallsLimpThenLosesAndTheMenuComesBack (){
		Fight();
		GameObject torso = GameScene.Find("PLAYER(Clone)/TorsoPlayer");
		for (int i = 0; i < 3; i++){
			Engine.Contact(torso, GameScene.Find("ENEMY1(Clone)/L.Foot"), 8);
		}
		Run(1);
		float arm = Angle("PLAYER(Clone)/R.Arm");
		Hold(rightPunch, 20);
		Assert.Equal(arm, Angle("PLAYER(Clone)/R.Arm"));
		// 1 + 21 + 228 frames after the killing hits, so "lose" first shows on frame 251.
		Run(228);
		Assert.False(Drawn("lose"));
		Run(1);
		Assert.True(Drawn("lose"));
		// The menu returns on frame 500 after the hits, 10 s.
		Run(248);
		Assert.Equal(0, Manager.mainmenu);
		Run(1);
		Assert.Equal(1, Manager.mainmenu);
		Assert.True(Playing("menu music"));
		Assert.Null(GameObject.Find("PLAYER(Clone)"));
		Assert.Null(GameObject.Find("ENEMY1(Clone)"));
		Tap(100, 150);
		// A new fight starts again from level 1, with a fresh first enemy.
		Assert.Equal(1, Manager.level);
		Assert.NotNull(GameObject.Find("ENEMY1(Clone)"));
	}

	[Fact]
	public void CameraFacesThePlayer (){
		Fight();
		Transform camera = GameObject.Find("Main Camera").transform;
		Assert.True(Vector3.Angle(camera.forward, GameObject.Find("TorsoPlayer").transform.position - camera.position) < 0.1f);
	}

	[Fact]
	public void EscapeAsksToQuit (){
		Menu();
		// The key is held for this one frame only.
		Engine.keys.Add(KeyCode.Escape);
		Run(1);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AdBannerIsRequestedAtStartWithItsSettings (){
		// Clearing publisherId first means the checks below see a new call, not one left by an
		// earlier test.
		AdBannerObserver.publisherId = null;
		GameScene.Load();
		// Scripts' Start runs on the first frame, which is when the banner is requested.
		Run(1);
		AdmobBanner banner = Script<AdmobBanner>(GameObject.Find("Main Camera"));
		Assert.Equal(banner.publisherId, AdBannerObserver.publisherId);
		Assert.Equal(banner.testDevice, AdBannerObserver.testDevice);
		Assert.Equal(banner.refreshRate, AdBannerObserver.refreshRate);
	}
}
