/*
 * Drives one fighter body every physics step, either as an AI that turns toward and walks at the
 * object named TorsoPlayer and rolls random attacks, or from the ButtonPress touch buttons. Moves
 * and attacks set JOINTCONTROLER targetpos angles and actiontimer, and once actiontimer drops
 * below 20 every limb returns to a guard pose. Fast feet hitting the torso, or a dead head joint,
 * clear alive; the body then goes limp, an object named Torso tells GAMEMANAGER to spawn the next
 * enemy, and the player's torso resets the game once deathtimer runs out. For the player, OnGUI
 * draws the lose and win screens.
 */
using UnityEngine;

[System.Serializable]
public class FIGHTCONTROL : MonoBehaviour {
	
	/// <summary>
	/// Counted down at the start of every step, so with 20 no AI or button input runs until the
	/// 20th step.
	/// </summary>
	public int begincool = 20;
	public float colr = 1;
	public float colg = 1;
	public float colb = 1;
	/// <summary>
	/// Counts 49 down to 0 and wraps to 50 during level 6, so the player's victory pose alternates
	/// every 25 steps.
	/// </summary>
	public int wintimer = 50;
	public Transform target;
	public float dirNum;
	public Texture win;
	public Texture lose;
	/// <summary>
	/// Counts down only while alive is 0; the lose screen appears below 250, and the player reset
	/// runs below 1.
	/// </summary>
	public int deathtimer = 500;
	/// <summary>
	/// Magnitude of the torque about the Y axis used by TurnLeft and TurnRight.
	/// </summary>
	public int speed = 100;
	public GameObject head;
	public GameObject lhand;
	public GameObject larm;
	public GameObject lshoulder;
	public GameObject lfoot;
	public GameObject lleg;
	public GameObject rhand;
	public GameObject rarm;
	public GameObject rshoulder;
	public GameObject rfoot;
	public GameObject rleg;
	public GameObject walkbutton;
	public GameObject backbutton;
	public GameObject leftbutton;
	public GameObject rightbutton;
	public GameObject lpunchbutton;
	public GameObject rpunchbutton;
	public GameObject lkickbutton;
	public GameObject rkickbutton;
	/// <summary>
	/// Lets the torso named Torso report its death to GAMEMANAGER only once.
	/// </summary>
	public int ticker = 1;
	/// <summary>
	/// "COMPUTER" selects the AI; any other value reads the buttons and points the camera at this
	/// object.
	/// </summary>
	public string controller = "COMPUTER";
	public int alive = 1;
	public int hp = 3;
	public int action;
	public int actiontimer;
	public int punchmaxtimer = 35;
	public int kickmaxtimer = 50;
	/// <summary>
	/// Step-phase counter that Walk and WalkBack share, so the foot alternation continues when the
	/// direction changes.
	/// </summary>
	public int walker = 40;
	public Vector3 targetvector;
	public int currentangle;
	public GameObject target2;
	
	// Use this for initialization
	public virtual void  Start (){
		
		// AI fighters need an object named TorsoPlayer to exist at Start, because its transform is
		// read right away.
		if (controller == "COMPUTER"){
			target2 = GameObject.Find("TorsoPlayer");
			target = GameObject.Find("TorsoPlayer").transform;
		}
		else {
			((CAMERA) GameObject.Find("Main Camera").GetComponent(typeof(CAMERA))).target = gameObject;
		}
	
	}
	
	public virtual void  FixedUpdate (){
		
		// Reapplied every step, so changes to colr, colg and colb show at once.
		renderer.material.color = new Color(colr,colg,colb);
		
		begincool--;
		if (begincool < 1){
		if (controller == "COMPUTER"){
			targetvector = target.transform.position - transform.position;
			currentangle = (int)(Vector3.Angle (targetvector, transform.forward));

			if (currentangle > 10){
			// Example: facing (0,0,1) with the target at (1,0,0), the cross product is (0,1,0),
			// the dot with up is 1, and the fighter turns right.
			dirNum = AngleDir (transform.forward, targetvector, transform.up);
			}
			
			// Inside 10 degrees the AI stops turning, which keeps it from oscillating around the
			// exact heading.
			if (currentangle > 10){
			if (dirNum == 1){
				TurnRight();
			}
			if (dirNum == -1){
				TurnLeft();
			}
			}
			
			// Walks only while roughly facing the target (under 45 degrees) and more than 2 units
			// away.
			if (currentangle < 45){
			if (Vector3.Distance(transform.position, target2.transform.position) <= 2){
			}
			else {
			Walk();
			}
			}

			
			// Random.Range(0,10) gives 0 to 9, so rolls 1 to 4 attack, 5 to 9 wait 50 to 99 steps,
			// and 0 does nothing and rolls again next step.
			if (actiontimer < 1){
				if (Vector3.Distance(transform.position, target2.transform.position) >= 5){
				}
				else {
				action = Random.Range(0,10);
				if (action == 1){
					LeftPunch();
				}
				if (action == 2){
					RightPunch();
				}
				if (action == 3){
					LeftKick();
				}
				if (action == 4){
					RightKick();
				}
				if (action > 4){
				actiontimer = Random.Range(50,100);
				}
				}
			}
			

		}
		else {
		
			// Every held button fires its move every step, so several buttons held at once all
			// apply in this order.
			if (((ButtonPress) walkbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				Walk();	
			}
			if (((ButtonPress) backbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				WalkBack();
			}
			if (((ButtonPress) rightbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				TurnRight();	
			}
			if (((ButtonPress) leftbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				TurnLeft();	
			}
			if (((ButtonPress) rpunchbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				RightPunch();
			}
			if (((ButtonPress) lpunchbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				LeftPunch();
			}
			if (((ButtonPress) rkickbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				RightKick();
			}
			if (((ButtonPress) lkickbutton.GetComponent(typeof(ButtonPress))).buttonUse == 1){
				LeftKick();
			}
			
		}
		
		
		if (alive == 1){
		// An attack pose lasts until the timer drops below 20: a punch set to 35 holds for about
		// 15 steps and a kick set to 50 for about 30.
		actiontimer--;
		if (actiontimer < 20){
		
		action = 0;
		
		((JOINTCONTROLER) head.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		((JOINTCONTROLER) lhand.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		((JOINTCONTROLER) larm.GetComponent(typeof(JOINTCONTROLER))).targetpos = -20;
		((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = -90;
		((JOINTCONTROLER) lleg.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		((JOINTCONTROLER) lfoot.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		((JOINTCONTROLER) rhand.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		((JOINTCONTROLER) rarm.GetComponent(typeof(JOINTCONTROLER))).targetpos = -20;
		((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = 90;
		((JOINTCONTROLER) rleg.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		((JOINTCONTROLER) rfoot.GetComponent(typeof(JOINTCONTROLER))).targetpos = 0;
		// Kicks lighten the kicking foot to mass 1, and both feet get mass 5 again only after the
		// timer falls below 1.
		if (actiontimer < 1){
		lfoot.rigidbody.mass = 5;
		rfoot.rigidbody.mass = 5;
		}
		
		}
		}
		else {
		
		// GAMEMANAGER reacts to alive = 0 by raising level and spawning the next enemy, so it must
		// be sent once per death.
		if (name == "Torso"){
			if (ticker == 1){
			((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).alive = 0;
			ticker = 0;
			}
		}
		
		deathtimer--;
		
		// Freeing the constraints and zeroing every joint's hp makes JOINTCONTROLER cut the
		// motors, so the body falls as a ragdoll.
		rigidbody.constraints          = RigidbodyConstraints.None;
		
		((JOINTCONTROLER) head.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) lhand.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) larm.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) lleg.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) lfoot.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) rhand.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) rarm.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) rleg.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		((JOINTCONTROLER) rfoot.GetComponent(typeof(JOINTCONTROLER))).hp = 0;
		rigidbody.mass = 1;
		
		}
		
		// For the player only, this puts GAMEMANAGER back into its menu state and destroys the
		// spawned fighters by name; begin = 1 makes the manager spawn a fresh player when the game
		// is entered again.
		if (deathtimer < 1){
			if (name == "TorsoPlayer"){
			((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).mainmenu = 1;
			((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).level = 0;
			((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).alive = 0;
			((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).begin = 1;
			((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).music = 1;
			
			Destroy(GameObject.Find("ENEMY1(Clone)"));
			Destroy(GameObject.Find("ENEMY2(Clone)"));
			Destroy(GameObject.Find("ENEMY3(Clone)"));
			Destroy(GameObject.Find("ENEMY4(Clone)"));
			Destroy(GameObject.Find("ENEMY5(Clone)"));
			Destroy(GameObject.Find("PLAYER(Clone)"));
			}
		}
		
		// GAMEMANAGER raises level once per defeated enemy, so level 6 follows the fifth enemy's
		// death.
		if ((((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).level == 6)){
			if (name == "TorsoPlayer"){
			wintimer--;
			
			if (wintimer < 25){
			((JOINTCONTROLER) larm.GetComponent(typeof(JOINTCONTROLER))).targetpos = 135;
			((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = 90;
			((JOINTCONTROLER) rarm.GetComponent(typeof(JOINTCONTROLER))).targetpos = 135;
			((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = -90;
			}
			else {
			((JOINTCONTROLER) larm.GetComponent(typeof(JOINTCONTROLER))).targetpos = -135;
			((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = 90;
			((JOINTCONTROLER) rarm.GetComponent(typeof(JOINTCONTROLER))).targetpos = -135;
			((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = -90;
			}
			
			if (wintimer < 1){
				wintimer = 50;
			}
			
			}
		}
		
		
		
		}
	}
	
	/// <summary>
	/// The body moves 0.1 units forward on every call; over a 40-call cycle, 19 calls also push the
	/// left foot and 21 push the right.
	/// </summary>
	public virtual void  Walk (){
		
		walker--;
		
		if (walker < 1){
			walker = 40;
		}
		if (walker < 20){
		lfoot.transform.position = lfoot.transform.position + transform.forward*0.1f;
		transform.position = transform.position + transform.forward*0.1f;
		}
		else {
		rfoot.transform.position = rfoot.transform.position + transform.forward*0.1f;
		transform.position = transform.position + transform.forward*0.1f;
		}
		
	}
	
	/// <summary>
	/// Runs the shared walker phase the other way and moves only the feet back, leaving the torso
	/// to be dragged by them.
	/// </summary>
	public virtual void  WalkBack (){
		
		walker++;
		if (walker > 40){
			walker = 1;
		}
		if (walker < 20){
		lfoot.transform.position = lfoot.transform.position + transform.forward*-0.1f;
		}
		else {
		rfoot.transform.position = rfoot.transform.position + transform.forward*-0.1f;
		}
		
	}
	
	/// <summary>
	/// The torque is added each step a turn is requested, so held turns keep speeding up the spin
	/// until physics damping balances it.
	/// </summary>
	public virtual void  TurnLeft (){
		rigidbody.AddTorque (new Vector3(0, -speed, 0));
	}
	
	public virtual void  TurnRight (){
		rigidbody.AddTorque (new Vector3(0, speed, 0));
	}
	
	/// <summary>
	/// The kicking leg swings to 135 while the standing leg braces at -30; LeftKick mirrors this.
	/// </summary>
	public virtual void  RightKick (){
		action = 1;
		actiontimer = kickmaxtimer;
		((JOINTCONTROLER) rleg.GetComponent(typeof(JOINTCONTROLER))).targetpos = 135;
		((JOINTCONTROLER) lleg.GetComponent(typeof(JOINTCONTROLER))).targetpos = -30;
		((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = 135;
		((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = -135;
		rfoot.rigidbody.mass = 1;
	}
	
	public virtual void  LeftKick (){
		action = 2;
		actiontimer = kickmaxtimer;
		((JOINTCONTROLER) lleg.GetComponent(typeof(JOINTCONTROLER))).targetpos = 135;
		((JOINTCONTROLER) rleg.GetComponent(typeof(JOINTCONTROLER))).targetpos = -30;
		((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = 135;
		((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = -135;
		lfoot.rigidbody.mass = 1;
	}
	
	/// <summary>
	/// The punching arm bends to 20 and the shoulder swings forward, with opposite shoulder signs
	/// for the left and right sides.
	/// </summary>
	public virtual void  RightPunch (){
		action = 3;
		actiontimer = punchmaxtimer;
		((JOINTCONTROLER) rarm.GetComponent(typeof(JOINTCONTROLER))).targetpos = 20;
		((JOINTCONTROLER) rshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = -45;
	}
	
	public virtual void  LeftPunch (){
		action = 3;
		actiontimer = punchmaxtimer;
		((JOINTCONTROLER) larm.GetComponent(typeof(JOINTCONTROLER))).targetpos = 20;
		((JOINTCONTROLER) lshoulder.GetComponent(typeof(JOINTCONTROLER))).targetpos = 45;
	}
	
	public virtual void  Dead (){

	}
	
	public virtual void  OnGUI (){
	
		if (name == "TorsoPlayer"){
		
		// With deathtimer at 500, the lose screen appears about 250 steps after death.
		if (deathtimer < 250){
		GUI.color = new Color(1f,1f,1f,1f);
		GUI.DrawTexture(new Rect(0,0,Screen.width*1,Screen.height*1),lose,ScaleMode.StretchToFill,true,10);
		}
		
		if ((((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).level == 6)){
		GUI.color = new Color(1f,1f,1f,1f);
		GUI.DrawTexture(new Rect(0,0,Screen.width*1,Screen.height*1),win,ScaleMode.StretchToFill,true,10);
		}
		
		}
	}
	
	public virtual void  OnCollisionEnter (Collision collision){
		
		// Only an object named L.Foot or R.Foot moving faster than 5 units per second costs the
		// torso hp, so the default 3 hp takes three such hits.
		if (collision.collider.gameObject.rigidbody != null && collision.collider.gameObject.rigidbody.velocity.magnitude > 5){
			if (collision.collider.gameObject.name == "L.Foot"){
				hp--;
				hitaudio();
			}
			if (collision.collider.gameObject.name == "R.Foot"){
				hp--;
				hitaudio();
			}
		}
		
		if (hp < 1){
			alive = 0;
		}
	}
	
	public virtual float  AngleDir (Vector3 fwd , Vector3 targetDir ,Vector3 up ){
         
		// The sign of the cross product's component along up tells which side of fwd targetDir
		// lies: positive is right, negative is left, and 0 is straight ahead or behind.
		Vector3 perp = Vector3.Cross (fwd , targetDir);
		float dir = Vector3.Dot (perp , up);
        
         if (dir > 0.0f) {
             return 1.0f;
         } else if (dir < 0.0f) {
             return -1.0f;
         } else {
             return 0.0f;
         }

	}
	
	/// <summary>
	/// Every fighter shares the single hit sound on GAMEMANAGER.
	/// </summary>
	public virtual void  hitaudio (){
		((GAMEMANAGER) GameObject.Find("GAMEMANAGER").GetComponent(typeof(GAMEMANAGER))).hitaudio();
	}
	
	public virtual void  Main (){
		
	}
}
