using UnityEngine;

[System.Serializable]
public class CAMERA : MonoBehaviour {

	public GameObject target;
	
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (target != null)
			transform.LookAt(target.transform);
	}
	
	public virtual void  Main (){
	
	}
}
