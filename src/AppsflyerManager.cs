/*
 * On start, sets the AppsFlyer key and app ID, then initializes the SDK with a callback name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppsflyerManager : MonoBehaviour {
	void Start () {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY","AppsFlyerTrackerCallbacks");
    }
	
}
