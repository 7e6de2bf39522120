/*
 * Runs the weapon shop: Start reads the coin total from PlayerPrefs, and each GUI pass lists every
 * sniper with its price and either OWNED or a BUY button. A purchase pays from the total, saves it
 * and stores the sniper's name as a key set to 1; short of coins, it sets ShowWin1 on InAppManager
 * instead. BACK hides the shop in the main menu and loads MainMenu from any other scene.
 */
using UnityEngine;

public class UpgradeWeapon : MonoBehaviour {
	
	public bool Initiate;
	public int TotalCoins;
	public string[] Snipers = {"DRAGUNOV","L96","BARRETT"};
	public int[] Prices = {5000,20000,50000};
	public GUIStyle HeaderStyle;
	public GUIStyle LabelStyle;
	public GUIStyle ButtonStyle;
	public AudioClip ButtonClip;
	
	void Start () {
		TotalCoins=PlayerPrefs.GetInt("Coins");
		// The shop shows at once in any scene but the main menu, index 0, where it starts hidden.
		Initiate=Application.loadedLevel!=0;
		// On the 480-pixel screen the sizes come to 48, 24 and 19.
		HeaderStyle.fontSize=(Screen.height)/10;
		LabelStyle.fontSize=(Screen.height)/20;
		ButtonStyle.fontSize=(Screen.height)/25;
	}
	
	void OnGUI () {
		if(Initiate)
		{
			GUI.Label(new Rect((Screen.width)*0.05f,(Screen.height)*0.05f,(Screen.width)*0.4f,(Screen.height)*0.12f),"COINS : "+TotalCoins,HeaderStyle);
			for(int i=0;i<Snipers.Length;i++)
			{
				// Snipers and Prices pair by index; rows start at 0.3 of the height and step 0.15
				// apart, so y is 144, 216 and 288 at 480.
				GUI.Label(new Rect((Screen.width)*0.15f,(Screen.height)*(0.3f+0.15f*i),(Screen.width)*0.45f,(Screen.height)*0.1f),Snipers[i]+" : "+Prices[i]+" COINS",LabelStyle);
				if(PlayerPrefs.GetInt(Snipers[i])==1)
				{
					GUI.Label(new Rect((Screen.width)*0.7f,(Screen.height)*(0.3f+0.15f*i),(Screen.width)*0.12f,(Screen.height)*0.1f),"OWNED",LabelStyle);
				}
				else if(GUI.Button(new Rect((Screen.width)*0.7f,(Screen.height)*(0.3f+0.15f*i),(Screen.width)*0.12f,(Screen.height)*0.1f),"BUY",ButtonStyle))
				{
					audio.PlayOneShot(ButtonClip);
					if(TotalCoins>=Prices[i])
					{
						TotalCoins-=Prices[i];
						PlayerPrefs.SetInt("Coins",TotalCoins);
						PlayerPrefs.SetInt(Snipers[i],1);
					}
					else
					{
						GameObject.Find("InAppManager").GetComponent<InAppManager>().ShowWin1=true;
					}
				}
			}
			if(GUI.Button(new Rect((Screen.width)*0.84f,(Screen.height)/1.15f,(Screen.width)*0.1f,(Screen.height)*0.1f),"BACK",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				if(Application.loadedLevel==0)
				{
					Initiate=false;
					GameObject.Find("MenuSysem").GetComponent<MenuSystem>().UpgradeOn=false;
					GameObject.Find("InAppManager").GetComponent<InAppManager>().coinsstorebutton=false;
					GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps=true;
				}
				else
				{
					Application.LoadLevel("MainMenu");
				}
			}
		}
	}
}
