/*
 * Tracks one barrier's health, draws its health bar and a sliding name button, and ends the round
 * for every barrier once any of them reaches zero. Start caches the player, all Barrier-tagged
 * objects and the score and pause objects. Activate and Deactivate flip Initiate, which Update
 * uses to slide the button in or out and to accept touches on Locater. Health changes go through
 * AdjustCurrHealth; at zero, Update sets the shared GameOver flag and shuts down score, barriers,
 * player and reload, and OnGUI then draws the failure panel with retry, upgrade and menu buttons.
 */
using UnityEngine;

public class BarrierHealth : MonoBehaviour {

	/// <summary>
	/// Static, so one barrier at zero health switches every instance's OnGUI to the failure panel;
	/// Start sets it back to false for each new load.
	/// </summary>
	public static bool GameOver=false;
	public float X;
	public float Y;
	public int CurrHealth=100;
	public int MaxHealth=100;
	public float DelY;
	public string name;
	public float x;
	public float y;
	public int magnitude;
	public bool StartBlinking;
	public bool Initiate;
	public Transform PlayerLocation;

	[HideInInspector]
	public Transform Player;
	
	private GameObject[] Barriers;
	private GameObject Score;
	private GameObject Pause;
	[HideInInspector]
	public ScoreUpdate SU;
	public GUITexture Locater;
	public GUIStyle HealthStyle;
	public GUIStyle buttonStyle;
	public GUIStyle boxStyle;
	public float delx;
	public float dely;
	
	void Awake () {
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE" ,true);
		ChartboostAndroid.cacheInterstitial(CBLocation.MainMenu);
	}
	
	void Start() {
		ChartboostAndroid.showInterstitial(CBLocation.MainMenu);
		Player=GameObject.FindGameObjectWithTag("Player").transform;
		Barriers=GameObject.FindGameObjectsWithTag("Barrier");
		Score=GameObject.Find("Score");
		Pause=GameObject.Find("InGameMenu");
		SU=Score.GetComponent<ScoreUpdate>();
		// Fonts scale with screen height, e.g. a 1080-pixel screen gives button text 27 and box
		// text 120.
		buttonStyle.fontSize = (Screen.height)/40;
		boxStyle.fontSize = (Screen.height)/9;
		boxStyle.padding.top = (Screen.height)/5;
		GameOver=false;
	}
	
	void Update () {
		foreach(Touch touch in Input.touches)
		{
			// Locater is destroyed at game over, and a destroyed object compares equal to null, so
			// touches stop being checked after that.
			if(Locater!=null && Locater.HitTest(touch.position) && touch.phase==TouchPhase.Began && Initiate)
			{
				Player.transform.position=PlayerLocation.transform.position;
				GameObject.Find("M24_Gun").SendMessage("SelectMainCamera",SendMessageOptions.RequireReceiver);
				// SetRotation takes pitch first, so delx becomes pitch and dely yaw; the
				// OnTouchMoved call right after applies them to the joystick's Player at once,
				// with pitch clamped to ±80.
				GameObject.Find("ThumbAreaLeft").GetComponent<JoyStick>().SetRotation(delx,dely);
				GameObject.Find("ThumbAreaLeft").GetComponent<JoyStick>().OnTouchMoved();
			}
		}
		
		if(SU.Complete)
		{
			ChartboostAndroid.showInterstitial(CBLocation.MainMenu);
			GameObject.Find("DifficultyManager").SendMessage("HideBox",SendMessageOptions.RequireReceiver);
		}
		// No flag guards this block, so it repeats every frame while CurrHealth stays at or below
		// zero.
		if(CurrHealth<=0)
		{
			GameOver=true;
			SU.Deactivate();
			Destroy(Locater);
			foreach(GameObject barrier in Barriers)
			{
				barrier.GetComponent<BarrierHealth>().Deactivate();
			}
			GameObject.Find("Player").SendMessage("Disables",SendMessageOptions.RequireReceiver);
			GameObject.Find("Reload").guiTexture.enabled=false;
			GameObject.Find("DifficultyManager").SendMessage("HideBox",SendMessageOptions.RequireReceiver);
		}
		
		// DelY moves 0.05 per frame toward Y while active and toward 1.2 while inactive, so the
		// button slides rather than jumps.
		if(Initiate)
		{
			if(DelY>Y)
			{
				DelY-=0.05f;
			}
		}
		
		if(!Initiate)
		{
			if(DelY<1.2f)
			{
				DelY+=0.05f;
			}
		}
	}
	
	void OnGUI () {
		if(!GameOver)
		{
			// Bar width is magnitude × (Screen.width/7, integer division) × health ratio; at width
			// 1280 and 50/100 health that is 91 × magnitude.
			if(Initiate)
			GUI.Box(new Rect(Screen.width*x,Screen.height*y,magnitude*((Screen.width/7)*((float)CurrHealth/MaxHealth)),15),string.Empty,HealthStyle);
		
		
		// Red for the first quarter second of each half second, so the button blinks twice a
		// second.
		if(StartBlinking && Time.time%0.5f<(0.25f))
		{
				GUI.color=Color.red;
		}
		
		// Top edge is Screen.height × (1 − DelY); at DelY 1.2 on a 1000-pixel screen it sits at
		// −200, fully above view.
		if (GUI.Button (new Rect((Screen.width)/X,Screen.height-(Screen.height)*DelY,(Screen.width)*0.11f,(Screen.height)*0.1f), name, buttonStyle))
		{
				
		}
		}
		
		if(GameOver)
		{
		ChartboostAndroid.showInterstitial(CBLocation.MainMenu);
		Pause.GetComponent<PauseMenu>().DeActivate();
		// Runs on every GUI pass while GameOver holds, keeping time frozen behind the panel.
		Time.timeScale=0;
		GUI.Box(new Rect(Screen.width/2-((Screen.width)/2.4f),Screen.height/2-((Screen.height)/2.4f),(Screen.width)/1.2f,(Screen.height)/1.2f),"MISSION FAILED",boxStyle);
		GUI.Label(new Rect(Screen.width/2-((Screen.width)*0.21f),(Screen.height)/2.2f,(Screen.width)*0.2f,(Screen.height)*0.095f),"POINTS :"+SU.ScoreCount,buttonStyle);
		GUI.Label(new Rect(Screen.width/2+((Screen.width)*0.02f),(Screen.height)/2.2f,(Screen.width)*0.2f,(Screen.height)*0.095f),"ZOMBIE KILLED :"+SU.ZombieKilled,buttonStyle);
		if (GUI.Button (new Rect(Screen.width/2-((Screen.width)*0.18f)/2,(Screen.height)/1.5f,(Screen.width)*0.18f,(Screen.height)*0.12f), "RETRY",buttonStyle))
		{
				Application.LoadLevelAsync(Application.loadedLevel);
		}
		if (GUI.Button (new Rect(Screen.width/2-((Screen.width)*0.27f),(Screen.height)/1.5f,(Screen.width)*0.18f,(Screen.height)*0.12f), "UPGRADE WEAPON",buttonStyle))
		{
				// Level index 2 is loaded and timeScale restored right after the load starts.
				Application.LoadLevelAsync(2);
				Time.timeScale=1;
		}
		if (GUI.Button (new Rect(Screen.width/2+((Screen.width)*0.18f)/2,(Screen.height)/1.5f,(Screen.width)*0.18f,(Screen.height)*0.12f), "BACK TO MENU",buttonStyle)) 
		{
				Application.LoadLevelAsync("MainMenu");
		}
		}
		
	}
	
	/// <summary>
	/// Clamps to 0..MaxHealth: from 70, adj −120 gives −50, stored as 0; from 90, adj +30 gives
	/// 100.
	/// </summary>
	public void AdjustCurrHealth (int adj) {
		CurrHealth += adj;
	
		
		if(CurrHealth<0)
		{
			CurrHealth=0;
		}
		
		if(CurrHealth>MaxHealth)
		{
			CurrHealth=MaxHealth;
		}
		
		// Keeps MaxHealth at least 1 so the health ratio in OnGUI stays finite.
		if(MaxHealth<1)
		{
			MaxHealth=1;
		}
	}
	
	public void Activate()
	{
		Initiate=true;
	}
	
	public void Deactivate()
	{
		Initiate=false;
	}
}
