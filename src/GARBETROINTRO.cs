/*
 * Fades a full-screen texture in over the first second of real time and out during the last 1.5
 * seconds before maxtime. It then spawns gamestart and destroys itself. Between those two windows
 * colorer keeps its last value.
 */
using UnityEngine;

[System.Serializable]
public class GARBETROINTRO : MonoBehaviour {
	public GameObject gamestart;
	public Texture garbetrotex;
	public float colorer;
	public int maxtime = 4;
	
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		if (Time.realtimeSinceStartup < 1){
			colorer = (Time.realtimeSinceStartup);
		}
		if (Time.realtimeSinceStartup > maxtime - 1.5f){
			// With maxtime 4, colorer is 1.0 at 3.0 seconds and 0.5 at 3.5 seconds.
			colorer = 0 + (maxtime - Time.realtimeSinceStartup);
		}
		if (Time.realtimeSinceStartup > maxtime){
			Instantiate(gamestart, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	
	public virtual void  OnGUI (){
		
		GUI.color = new Color(colorer,colorer,colorer);
		GUI.DrawTexture(new Rect(Screen.width*0,Screen.height*0,Screen.width*1f,Screen.height*1f),garbetrotex,ScaleMode.StretchToFill,true,10);
	}
	
	public virtual void  Main (){
	
	}
}
