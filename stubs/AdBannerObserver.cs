// Stand-in for the ad-banner plug-in: no ad service is reached. It records the banner request and
// prints which banner would show.
using System;

public static class AdBannerObserver {
	public static string publisherId;
	public static string testDevice;
	public static float refreshRate;

	public static void  Initialize (string publisherId, string testDevice, float refreshRate){
		AdBannerObserver.publisherId = publisherId;
		AdBannerObserver.testDevice = testDevice;
		AdBannerObserver.refreshRate = refreshRate;
		Console.WriteLine("ad banner (stand-in): publisher " + publisherId + " on test device " + testDevice + ", refreshed every " + refreshRate + " s");
	}
}
