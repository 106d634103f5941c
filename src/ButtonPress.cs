/*
 * Serves as an on-screen touch button: every frame it resizes its GUI texture as fractions of the
 * screen and sets buttonUse to 1 while a touch over it has not ended. FIGHTCONTROL polls buttonUse
 * each physics step.
 */
using UnityEngine;

[System.Serializable]
public class ButtonPress : MonoBehaviour {
	public int buttonUse;
	public float placex = 0.5f;
	public float placey = 0.5f;
	public float sizex = 0.5f;
	public float sizey = 0.5f;
	
	// Use this for initialization
	public virtual void  Start (){
	
		transform.position = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
		buttonUse = 0;
	
		// The fractions scale with the screen: at 800×480 the defaults give a 400×240 rectangle
		// with its corner at (400,240).
		guiTexture.pixelInset  = new Rect(Screen.width*placex,Screen.height*placey, Screen.width*sizex, Screen.height*sizey);
	
		if (Input.touches.Length > 0){
			for (int i = 0; i < Input.touchCount; ++i){
				if (guiTexture.HitTest(Input.GetTouch(i).position)){
					// The touches are checked in order and the last one over the button decides,
					// so an ending touch after a held one leaves buttonUse at 0.
					if(Input.GetTouch(i).phase == TouchPhase.Ended){
						buttonUse = 0;
					}
					else {
						buttonUse = 1;
					}
				}
			}
		}
	}
	
	public virtual void  Main (){
	
	}
}
