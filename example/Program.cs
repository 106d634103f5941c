// Does the engine's part: loads the scene, then reads one command a line (see README) and runs
// frames, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Parsing and printing use the invariant culture, so "touch 1.5 2" reads with a dot as the decimal
// mark on any machine, and "time 4.06" prints the same way.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
GameScene.Load();
string line;
// A quit during a run also stops that run's frames at once, through the check in the run loop.
while (!Engine.quit && (line = Console.ReadLine()) != null){
	// Empty entries are dropped, so a blank line leaves words empty and words[0] throws
	// IndexOutOfRangeException, which prints the usage.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (words[0]){
		case "run":
			// "run 0" runs no frame but still shows the current state.
			for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--){
				Engine.Frame();
			}
			Show();
			break;
		case "touch":
			// The finger stays down across runs until "release"; each frame reports it as Began
			// first, then Stationary.
			Engine.finger = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			break;
		case "release":
			Engine.finger = null;
			break;
		case "key":
			// The key is held for the next frame only, since Engine.Frame clears the keys after
			// it.
			Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
			break;
		case "hit":
			// Both paths must name objects in the scene, such as "PLAYER(Clone)/R.Hand"; an
			// unknown path throws ArgumentException before Contact runs.
			Engine.Contact(GameScene.Find(words[1]), GameScene.Find(words[2]), float.Parse(words[3]));
			break;
		default:
			throw new FormatException();
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException){
		// Any command that fails to parse prints this, and reading goes on with the next line.
		Console.WriteLine("usage: run N | touch X Y | release | key NAME | hit BODY OTHER SPEED (BODY and OTHER as ROOT/CHILD)");
	}
}

// What a player would see and hear after the last frame.
void Show (){
	// The clock counts frames at 0.02 s each, so 203 frames print "time 4.06".
	Console.WriteLine($"time {Time.realtimeSinceStartup:F2}" + (Engine.quit ? " quit" : ""));
	// Only the last frame's OnGUI draws are listed, because Engine.Frame empties drawn before
	// OnGUI.
	foreach ((Texture texture, Color color) in Engine.drawn){
		Console.WriteLine($"  drawn {texture.name} {color}");
	}
	foreach (AudioSource sound in GameObject.FindObjectsOfType(typeof(AudioSource))){
		if (sound.isPlaying){
			Console.WriteLine($"  playing {sound.name}");
		}
	}
	// GameObject.Find searches only the scene, so this is null until the prefab has been copied
	// into it.
	GameObject managerObject = GameObject.Find("GAMEMANAGER");
	if (managerObject != null){
		GAMEMANAGER manager = (GAMEMANAGER)managerObject.GetComponent(typeof(GAMEMANAGER));
		Console.WriteLine($"  menu {manager.mainmenu} info {manager.dispmore} level {manager.level}");
	}
	foreach (FIGHTCONTROL fighter in GameObject.FindObjectsOfType(typeof(FIGHTCONTROL))){
		Transform torso = fighter.transform;
		// Degrees from +z toward +x: forward (1, 0, 0) gives 90, and (0, 0, -1) gives 180.
		double heading = Math.Atan2(torso.forward.x, torso.forward.z) * 180 / Math.PI;
		// The limbs are siblings of the torso, so each one is looked up under the torso's parent,
		// the fighter's root.
		string joints = string.Join(" ", GameScene.limbs.Select(limb => $"{limb} {torso.parent.Find(limb).hingeJoint.angle:F0}"));
		Console.WriteLine($"  {torso.parent.name}/{torso.name} at {torso.position} heading {heading:F0} hp {fighter.hp} alive {fighter.alive} joints {joints}");
	}
}
