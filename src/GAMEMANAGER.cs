/*
 * Runs the touch menu and the fight sequence. While mainmenu is 1 it plays the menu music and maps
 * the first touch to starting the game or toggling an info page. After EnterGame clears mainmenu,
 * it spawns the player once through begin, and whenever alive is 0 it raises level and spawns the
 * matching enemy. An enemy torso's death sets alive back to 0, and the player's death makes
 * FIGHTCONTROL restore the menu state.
 */
using UnityEngine;

[System.Serializable]
public class GAMEMANAGER : MonoBehaviour {
	/// <summary>
	/// audio2 plays in the menu and audio1 in the fight; EnterGame and the music flag swap them.
	/// </summary>
	public AudioSource audio1;
	public AudioSource audio2;
	public AudioSource audio3;
	/// <summary>
	/// Counts the enemies spawned so far: 1 to 5 pick the enemy, and 6 means FIGHTCONTROL shows the
	/// win screen; past 5 nothing spawns, but alive is still set to 1.
	/// </summary>
	public int level;
	/// <summary>
	/// Starts at 0, so the first in-game frame spawns enemy1 right away.
	/// </summary>
	public int alive;
	public int mainmenu = 1;
	public int music = 1;
	public int dispmore;
	public Texture keys;
	public Texture mainmenutexture;
	public Texture disptexture;
	public GameObject newplayer;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject startposition1;
	public GameObject startposition2;
	public GameObject player;
	public int begin = 1;
	
	// Use this for initialization
	public virtual void  Start (){
	
		audio2.Play();
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
		if (Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
		
		if (mainmenu == 0){
		
		if (begin == 1){
		Instantiate(newplayer, startposition1.transform.position, Quaternion.identity);
		begin = 0;
		}
		
		player = GameObject.Find("TorsoPlayer");
		
		if (alive == 0){
		
		level++;
		
		// The enemy spawns at whichever start position is farther from the player: at distances of
		// 8 and 3 from positions 1 and 2, 8 > 3 picks startposition1.
		if (Vector3.Distance(player.transform.position, startposition1.transform.position) > Vector3.Distance(player.transform.position, startposition2.transform.position)){
		
			if (level == 1){
			    Instantiate(enemy1, startposition1.transform.position, Quaternion.identity);
			}
			
			if (level == 2){
			    Instantiate(enemy2, startposition1.transform.position, Quaternion.identity);
			}
			
			if (level == 3){
			    Instantiate(enemy3, startposition1.transform.position, Quaternion.identity);
			}
			
			if (level == 4){
			    Instantiate(enemy4, startposition1.transform.position, Quaternion.identity);
			}
			
			if (level == 5){
			    Instantiate(enemy5, startposition1.transform.position, Quaternion.identity);
			}
			
		alive = 1;
		
		}
		else {
		
		if (level == 1){
			    Instantiate(enemy1, startposition2.transform.position, Quaternion.identity);
			}
			
			if (level == 2){
			    Instantiate(enemy2, startposition2.transform.position, Quaternion.identity);
			}
			
			if (level == 3){
			    Instantiate(enemy3, startposition2.transform.position, Quaternion.identity);
			}
			
			if (level == 4){
			    Instantiate(enemy4, startposition2.transform.position, Quaternion.identity);
			}
			
			if (level == 5){
			    Instantiate(enemy5, startposition2.transform.position, Quaternion.identity);
			}
			
			alive = 1;
			
		}
		
		}
		
		}
		else {
		
		// Cleared after one swap, so the menu music restarts only once per return to the menu.
		if (music == 1){
		audio2.Play();
		audio1.Stop();
		music = 0;
		}
		
		// GetTouch(0) is read only while a finger is down.
		if (Input.touchCount > 0){
		if (dispmore == 0){
			// Touch coordinates start at the bottom-left: the left half between 25% and 45% height
			// starts the game, and the right part beyond 55% opens the info page.
			if (Input.GetTouch(0).position.x > Screen.width*0){
			if (Input.GetTouch(0).position.x < Screen.width*0.5){
			if (Input.GetTouch(0).position.y > Screen.height*0.25){
			if (Input.GetTouch(0).position.y < Screen.height*0.45){
			
				EnterGame();
			
			}
			}
			}
			}
			if (Input.GetTouch(0).position.x > Screen.width*0.55){
			if (Input.GetTouch(0).position.x < Screen.width*1){
			if (Input.GetTouch(0).position.y > Screen.height*0.25){
			if (Input.GetTouch(0).position.y < Screen.height*0.45){
			
				dispmore = 1;
			
			}
			}
			}
			}
		}
		else {
			// While the info page shows, a touch in the top quarter of the screen closes it.
			if (Input.GetTouch(0).position.x > Screen.width*0){
			if (Input.GetTouch(0).position.x < Screen.width*1){
			if (Input.GetTouch(0).position.y > Screen.height*0.75){
			if (Input.GetTouch(0).position.y < Screen.height*1){
			
				dispmore = 0;
			
			}
			}
			}
			}
		}
		}
		
		}
		
	}
	
	public virtual void  OnGUI (){
	
		if (mainmenu == 1){
		GUI.color = new Color(1f,1f,1f,1f);
		GUI.DrawTexture(new Rect(0,0,Screen.width*1,Screen.height*1),mainmenutexture,ScaleMode.StretchToFill,true,10);
		}
	
		// Drawn after the menu texture, so the info page covers it.
		if (dispmore == 1){
		GUI.color = new Color(1f,1f,1f,1f);
		GUI.DrawTexture(new Rect(0,0,Screen.width*1,Screen.height*1),disptexture,ScaleMode.StretchToFill,true,10);
		}
	}
	
	/// <summary>
	/// Clearing mainmenu hands Update over to the spawning branch on the next frame.
	/// </summary>
	public virtual void  EnterGame (){
		mainmenu = 0;
		dispmore = 0;
		audio2.Stop();
		audio1.Play();
	}
	
	public virtual void  hitaudio (){
		audio3.Play();
	}
	
	public virtual void  Main (){
		
	}
}
