/*
 * Sets up the ad plugin and caches a main-menu interstitial on Awake, shows it on Start, then
 * draws a square more-apps button whose side is a fifth of the screen width.
 */
using UnityEngine;
public class ChartboostMenu : MonoBehaviour {
	
	public GUIStyle moreApps;
	public bool showmoreapps;
	
	void Awake()
	{
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE" ,true); //IDs
		ChartboostAndroid.cacheInterstitial(CBLocation.MainMenu);
	}
	
	void Start () {
		ChartboostAndroid.showInterstitial(CBLocation.MainMenu);
		showmoreapps=true;
	}
	
	void OnGUI()
	{
		if(showmoreapps)
		if(GUI.Button(new Rect((Screen.width)*0.18f,(Screen.height)*0.12f,(Screen.width)*0.2f,(Screen.width)*0.2f),string.Empty,moreApps))
		{
			ChartboostAndroid.showMoreApps();
		}
	}
	
}
