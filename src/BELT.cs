/*
 * Recolours this object's material every frame from level, mapping levels 1 to 5 to fixed colours;
 * any other level leaves the last colour in place.
 */
using UnityEngine;

[System.Serializable]
public class BELT : MonoBehaviour {
	public int level = 1;
	
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (level == 1){
			renderer.material.color = Color.white;
		}
		if (level == 2){
			renderer.material.color = Color.yellow;
		}
		if (level == 3){
			renderer.material.color = Color.red;
		}
		if (level == 4){
			// Level 4 is half red, half green and full blue, a pale blue.
			renderer.material.color = new Color(0.5f,0.5f,1f);
		}
		if (level == 5){
			renderer.material.color = Color.black;
		}
	}
	
	public virtual void  Main (){
	
	}
}
