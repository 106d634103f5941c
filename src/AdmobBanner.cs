/*
 * At start, passes the inspector-set publisher id, test device and refresh rate to
 * AdBannerObserver.Initialize; Main is empty.
 */
using UnityEngine;

[System.Serializable]
public class AdmobBanner : MonoBehaviour {
	public string publisherId = "YOUR_ADMOB_PUBLISHER_ID";
	public float refreshRate = 60.0f;
	public string testDevice = "test_device_code_here";
		
	// Use this for initialization
	public virtual void  Start (){
		AdBannerObserver.Initialize(publisherId, testDevice, refreshRate);
	}
	
	public virtual void  Main (){
		
	}
}
