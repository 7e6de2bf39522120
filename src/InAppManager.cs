/*
 * Runs the coin store: a button opens a panel of five coin packs, each BUY button starts a
 * purchase through the billing plugin, and a success callback credits coins. Credits go to
 * UpgradeWeapon.TotalCoins on the UpgradeSystem object and are written to the Coins player
 * preference, then the product is consumed. While the panel is open it disables MenuSystem in
 * scene 0 and clears UpgradeWeapon.Initiate every GUI pass; BACK restores both. Two dialogs share
 * the screen: ShowWin1 offers to open the store, and ShowSucceedMsg confirms a purchase.
 */
using UnityEngine;
 
public class InAppManager : MonoBehaviour
{
	private string key;
	public bool ShowWin1;
	public bool ShowSucceedMsg;
	public bool coinsstorebutton;
	public bool coinsstorebutton2;
	public bool showcoinsstore;
	public GameObject inAppTexture;
	private int coinsvalue;
	public GUIStyle BoxStyle;
	public GUIStyle ButtonStyle;
	public GUIStyle LabelStyle;
	public GUIStyle HeaderStyle;
	public AudioClip ButtonClip;
	
	/// <summary>
	/// Subscribing in OnEnable and removing in OnDisable keeps a disabled manager from receiving
	/// purchase results, and stops duplicate handlers if the object is re-enabled.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent+=OnPurchaseSuccessfulAndroid;
	}
	
	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent-=OnPurchaseSuccessfulAndroid;
	}
	
	void Start () 
	{
		//Initialize the key
		key="YOUR_GOOGLE_PLAY_LICENSE_KEY"; 
		GoogleIAB.init(key);
		ShowWin1=false;
		ShowSucceedMsg=false;
		coinsstorebutton2=true;
		showcoinsstore=false;
		inAppTexture.SetActive(false);
		// Sizes scale with screen height, e.g. 720 pixels gives box text 48 and buttons 28.
		BoxStyle.fontSize = (Screen.height)/15;
		BoxStyle.padding.top = (Screen.height)/5;
		LabelStyle.fontSize= (Screen.height)/20;
		HeaderStyle.fontSize= (Screen.height)/10;
		ButtonStyle.fontSize=(Screen.height)/25;
		// Scene 0 never shows the store button, though the store can still open there through
		// ShowWin1's YES.
		if(Application.loadedLevel==0)
		{
			coinsstorebutton=false;
		}
		
		else
		{
			coinsstorebutton=true;
		}
	}
	
	void OnGUI()
	{
		GUI.depth=0;
		// Both flags must hold: coinsstorebutton says the scene allows the button,
		// coinsstorebutton2 hides it while the store panel is open.
		if(coinsstorebutton && coinsstorebutton2)
		{
		if(GUI.Button(new Rect((Screen.width)*0.75f,(Screen.height)*0.05f,(Screen.width)*0.2f,(Screen.height)*0.1f),"COINS STORE",ButtonStyle)) 
		{
			audio.PlayOneShot(ButtonClip);
			coinsstorebutton2=false;
			showcoinsstore=true;
			inAppTexture.SetActive(true);
		}
		}
		if(showcoinsstore)
		{	
			// Forcing ShowWin1 false every pass closes the not-enough-coins dialog as soon as the
			// store opens.
			ShowWin1=false;
			if(Application.loadedLevel==0)
			{
				GameObject.Find("MenuSysem").GetComponent<MenuSystem>().enabled=false;
			}
			// Cleared on every GUI pass while the panel is open, so UpgradeWeapon stays inactive
			// until BACK sets it again.
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().Initiate=false;
			GUI.Label(new Rect((Screen.width)*0.25f,(Screen.height)*0.1f,(Screen.width)*0.5f,(Screen.height)*0.2f),"COINS STORE",HeaderStyle);
			GUI.Label(new Rect((Screen.width)*0.12f,(Screen.height)*(0.335f),(Screen.width)*0.15f,(Screen.height)*0.1f),"GET 5000 COINS",LabelStyle);
			GUI.Label(new Rect((Screen.width)*0.13f,(Screen.height)*(0.435f),(Screen.width)*0.15f,(Screen.height)*0.1f),"GET 20000 COINS",LabelStyle);
			GUI.Label(new Rect((Screen.width)*0.13f,(Screen.height)*(0.535f),(Screen.width)*0.15f,(Screen.height)*0.1f),"GET 30000 COINS",LabelStyle);
			GUI.Label(new Rect((Screen.width)*0.13f,(Screen.height)*(0.635f),(Screen.width)*0.15f,(Screen.height)*0.1f),"GET 50000 COINS",LabelStyle);
			GUI.Label(new Rect((Screen.width)*0.14f,(Screen.height)*(0.735f),(Screen.width)*0.15f,(Screen.height)*0.1f),"GET 200000 COINS",LabelStyle);
			if(GUI.Button(new Rect((Screen.width)*0.77f,(Screen.height)*(0.312f),(Screen.width)*0.12f,(Screen.height)*0.08f),"BUY",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				GoogleIAB.purchaseProduct("5000coins");
			}
			
			if(GUI.Button(new Rect((Screen.width)*0.77f,(Screen.height)*(0.412f),(Screen.width)*0.12f,(Screen.height)*0.08f),"BUY",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				GoogleIAB.purchaseProduct("20000coins");
			}
			if(GUI.Button(new Rect((Screen.width)*0.77f,(Screen.height)*(0.512f),(Screen.width)*0.12f,(Screen.height)*0.08f),"BUY",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				GoogleIAB.purchaseProduct("30000coins");
			}
			
			if(GUI.Button(new Rect((Screen.width)*0.77f,(Screen.height)*(0.612f),(Screen.width)*0.12f,(Screen.height)*0.08f),"BUY",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				GoogleIAB.purchaseProduct("50000coins");
			}
			
			if(GUI.Button(new Rect((Screen.width)*0.77f,(Screen.height)*(0.712f),(Screen.width)*0.12f,(Screen.height)*0.08f),"BUY",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				// The fifth pack uses product id upgradeallcoins and is credited as 200000 coins
				// in the callback.
				GoogleIAB.purchaseProduct("upgradeallcoins");
			}
			// Reverses everything the open step changed, including the menu and upgrade states,
			// and shows the store button again.
			if(GUI.Button(new Rect((Screen.width)*0.84f,(Screen.height)/1.15f,(Screen.width)*0.1f,(Screen.height)*0.1f),"BACK",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				coinsstorebutton2=true;
				showcoinsstore=false;
				if(Application.loadedLevel==0)
				{
					GameObject.Find("MenuSysem").GetComponent<MenuSystem>().enabled=true;
				}
				GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().Initiate=true;
				inAppTexture.SetActive(false);
			}
		}
		if(ShowWin1)
		{
			GUI.Box(new Rect(Screen.width/2-((Screen.width)/3),Screen.height/2-((Screen.height)/3),(Screen.width)/1.5f,(Screen.height)/1.5f),"NOT ENOUGH COINS\nBUY MORE COINS",BoxStyle);
			if(GUI.Button(new Rect((Screen.width)*0.32f,(Screen.height)*0.55f,(Screen.width)*0.15f,(Screen.height)*0.1f),"YES",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				coinsstorebutton2=false;
				// Opens the store the same way as the COINS STORE button, leaving ShowWin1 for the
				// store block to clear.
				showcoinsstore=true;
				inAppTexture.SetActive(true);
			}
		
			if(GUI.Button(new Rect((Screen.width)*0.52f,(Screen.height)*0.55f,(Screen.width)*0.15f,(Screen.height)*0.1f),"NO",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				ShowWin1=false;
			}
		}
			
		if(ShowSucceedMsg)
		{
			GUI.Box(new Rect(Screen.width/2-((Screen.width)/3),Screen.height/2-((Screen.height)/3),(Screen.width)/1.5f,(Screen.height)/1.5f),"PURCHASE SUCCESSFUL !!!\n\nNOW YOU HAVE ENOUGH\nCOINS TO BUY GUN",BoxStyle);
			if(GUI.Button(new Rect((Screen.width)*0.425f,(Screen.height)*0.65f,(Screen.width)*0.15f,(Screen.height)*0.1f),"OK",ButtonStyle))
			{
				audio.PlayOneShot(ButtonClip);
				ShowSucceedMsg=false;
			}
		}
	}
    
	/// <summary>
	/// Each product id is checked separately; ids are distinct, so one purchase adds at most one
	/// pack, and an unknown id changes nothing and is not consumed.
	/// </summary>
	void OnPurchaseSuccessfulAndroid( GooglePurchase purchase)
	{
		if(purchase.productId=="5000coins")
		{
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins+=5000;
			// The running total is saved straight after the add, so the stored value matches the
			// new balance.
			PlayerPrefs.SetInt("Coins",GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins);
			// Consuming the purchase lets the same pack be bought again.
			GoogleIAB.consumeProduct("5000coins");
			ShowWin1=false;
			ShowSucceedMsg=true;
		}
			
		if(purchase.productId=="20000coins")
		{
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins+=20000;
			PlayerPrefs.SetInt("Coins",GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins);
			GoogleIAB.consumeProduct("20000coins");
			ShowWin1=false;
			ShowSucceedMsg=true;
		}
			
		if(purchase.productId=="30000coins")
		{
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins+=30000;
			PlayerPrefs.SetInt("Coins",GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins);
			GoogleIAB.consumeProduct("30000coins");
			ShowWin1=false;
			ShowSucceedMsg=true;
		}
			
		if(purchase.productId=="50000coins")
		{
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins+=50000;
			PlayerPrefs.SetInt("Coins",GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins);
			GoogleIAB.consumeProduct("50000coins");
			ShowWin1=false;
			ShowSucceedMsg=true;
		}
			
		if(purchase.productId=="upgradeallcoins")
		{
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins+=200000;
			PlayerPrefs.SetInt("Coins",GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().TotalCoins);
			GoogleIAB.consumeProduct("upgradeallcoins");
			ShowWin1=false;
			ShowSucceedMsg=true;
		}
	}
	
} 
