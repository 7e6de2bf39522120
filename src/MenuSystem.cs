/*
 * Drives the main-menu screen with immediate-mode GUI. OnGUI draws one panel at a time (main
 * buttons, options with volume and quality, help, or level select), chosen by boolean flags that
 * its own buttons flip. Settings are not applied straight from the buttons. Instead, the options
 * panel writes the slider value, the SOUND string and the Quality int to PlayerPrefs, and
 * FixedUpdate reads them back each physics step to set listener volume, pause state, quality level
 * and the highlight position. Setting UpgradeOn hides the whole menu, and LoadLevel starts an
 * async scene load whose progress moves a bar.
 */
using UnityEngine;
using System.Collections;

public class MenuSystem : MonoBehaviour {
	/// <summary>
	/// Panel flags for OnGUI: SelectingLevel is checked first, then helpwindow, and inside the
	/// options panel QualityClicked swaps the volume and sound controls for the quality buttons.
	/// </summary>
	bool OptionClicked;
	bool QualityClicked;
	bool SelectingLevel;
	/// <summary>
	/// Mirrors the saved SOUND string; FixedUpdate refreshes it every step and ToggleSound flips
	/// it.
	/// </summary>
	bool mute;
	[HideInInspector]
	public bool UpgradeOn;
	public GameObject LoadingText;
	public GameObject Progressbar;
	public int levelProgress;
	public GameObject hover_back;
	string Levelname;
	public string AudioState;
	public GUIStyle buttonStyle;
	public GUIStyle labelStyle;
	public GUIStyle labelStyle2;
	public GUIStyle labelStyle3;
	public GUISkin sliderStyle;
	public AudioClip ButtonClick;
	int CurrQuality;
	/// <summary>
	/// Volume from 0 to 50, the slider's bounds; divided by 50 it becomes AudioListener.volume.
	/// </summary>
	public float h_slider;
	public GameObject levelselecter;
	/// <summary>
	/// Visibility of the main-screen buttons; the OPTION button is shown by !OptionClicked instead.
	/// </summary>
	bool showPlay = true;
	bool showok;
	bool showUpgrade = true;
	bool helpwindow;
	bool showhelp = true;
	/// <summary>
	/// Cleared by ShowLoading so BACK disappears once a load is under way.
	/// </summary>
	bool showbutton = true;
	
	void Start () {
		
		// FixedUpdate is not called while timeScale is 0, and all saved settings are applied
		// there, so time must run for this menu to work.
		Time.timeScale = 1f;
		UpgradeOn = false;
		// Every optional overlay starts hidden; OnGUI turns each one on when its panel opens.
		hover_back.SetActive(false);
		levelselecter.SetActive(false);
		LoadingText.SetActive(false);
		Progressbar.SetActive(false);
		
		// Font sizes follow screen height with integer division, e.g. a 720-pixel screen gives
		// buttons 24, labelStyle 48, labelStyle2 40 and labelStyle3 72.
		buttonStyle.fontSize = Screen.height/30;
		labelStyle.fontSize = Screen.height/15;
		labelStyle2.fontSize = Screen.height/18;
		labelStyle3.fontSize = Screen.height/10;
		// The help image is found by name; if no object called HelpScreen exists, Find returns
		// null and this line throws.
		GameObject.Find("HelpScreen").renderer.enabled = false;

		// When "slider" was never saved, a first run starts at full volume, the slider's top.
		h_slider = PlayerPrefs.GetFloat("slider", 50f);
	}
	
	void FixedUpdate(){
		
		// Saving every step keeps the key current, and the pause menu reads the same key.
		PlayerPrefs.SetFloat ("slider", h_slider);
		h_slider = PlayerPrefs.GetFloat ("slider");

		// A missing key reads as an empty string, treated as ON; a value other than ON or OFF
		// leaves the previous pause state as it was.
		AudioState = PlayerPrefs.GetString("SOUND");
		if(AudioState == string.Empty){
			AudioState = "ON";
		}
		if(AudioState == "OFF"){
			AudioListener.pause = true;
			mute = true;
		}
		else if(AudioState == "ON"){
			AudioListener.pause = false;
			mute = false;
		}
		
		// Stored Quality -1, 0 and 1 mean LOW, MEDIUM and HIGH, mapped to quality levels 1, 3 and
		// 5; a missing key reads as 0, so a first run gets MEDIUM. The highlight steps down by 0.2
		// per row, LOW highest, matching the top-to-bottom order of the quality buttons.
		CurrQuality = PlayerPrefs.GetInt("Quality");
		if(CurrQuality == -1){
			QualitySettings.SetQualityLevel(1);
			hover_back.transform.position = new Vector3(0.5f,0.2528813f+0.4f,0);
		}
		if(CurrQuality == 0){
			QualitySettings.SetQualityLevel(3);
			hover_back.transform.position = new Vector3(0.5f,0.2528813f+0.2f,0);
		}
		if(CurrQuality == 1){
			QualitySettings.SetQualityLevel(5);
			hover_back.transform.position = new Vector3(0.5f,0.2528813f,0);
		}
		
		// Example: slider at 25 gives volume 0.5; at 50, full volume.
		AudioListener.volume = h_slider/50;
		
		// Repeated every step, not once, for as long as UpgradeOn stays set.
		if(UpgradeOn){
			GameObject.Find("UpgradeSystem").GetComponent<UpgradeWeapon>().Initiate = true;
			// The coin-store button is only switched on when the loaded scene is build index 0.
			if(Application.loadedLevel == 0){
				GameObject.Find("InAppManager").GetComponent<InAppManager>().coinsstorebutton = true;
			}
		}
		
		// GetKey, not GetKeyDown: the first physics step that sees Escape held quits.
		if(Input.GetKey (KeyCode.Escape)){
			Application.Quit ();
		}
	}
	
	/// <summary>
	/// OnGUI can run several times a frame; the panel flags alone decide which controls exist, so a
	/// click here takes effect by changing those flags for the next pass.
	/// </summary>
	void OnGUI(){
		
		if(!UpgradeOn){ //On main menu only
			if(!SelectingLevel){

				if(!helpwindow){
					
					// OPTION and DONE toggle showPlay, showUpgrade and showhelp together; keep
					// them in step or buttons from both screens overlap.
					if(showPlay){  //Only Show before pressing OPTION btn.
						// Rects are in pixels from the top-left; this one is 0.18 screen widths
						// wide, centred on x = width/1.2. On 1280x720 that is about x 951, y 518,
						// 230 by 86 pixels.
						if(GUI.Button(new Rect(Screen.width/1.2f-Screen.width*0.09f,Screen.height/1.3f-Screen.height*0.1f/2,Screen.width*0.18f,Screen.height*0.12f),"PLAY", buttonStyle)){
							// The scene itself is loaded later, by LoadLevel.
							SelectingLevel = true;
							// Each of the four main buttons clears showmoreapps; only options DONE
							// and help OK set it back to true.
							GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps = false;
							audio.PlayOneShot(ButtonClick);
						}
					}
					
					if(!OptionClicked){  //OPTION btn is not being clicked.
						if(GUI.Button(new Rect(Screen.width/1.2f-Screen.width*0.09f,Screen.height/1.15f-Screen.height*0.1f/2,Screen.width*0.18f,Screen.height*0.12f),"OPTION", buttonStyle)){
							OptionClicked = true;
							showPlay = false;
							showUpgrade = false;
							showhelp = false;
							GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps = false;
							audio.PlayOneShot(ButtonClick);
						}
					}
					
					if(showUpgrade){  //Only Show before pressing OPTION btn.
						if(GUI.Button(new Rect(Screen.width - Screen.width*0.9f,Screen.height/1.15f-Screen.height*0.1f/2,Screen.width*0.18f,Screen.height*0.12f),"BUY SNIPERS", buttonStyle)){
							UpgradeOn = true;
							GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps = false;
							audio.PlayOneShot(ButtonClick);
						}
					}
					
					if(showhelp){  //Only Show before pressing OPTION btn.
						if(GUI.Button(new Rect(Screen.width - Screen.width*0.9f,Screen.height/1.3f-Screen.height*0.1f/2,Screen.width*0.18f,Screen.height*0.12f),"HELP", buttonStyle)){
							// HELP shows a scene object's renderer rather than drawing GUI; the OK
							// branch below hides it again.
							GameObject.Find("HelpScreen").renderer.enabled = true;
							helpwindow = true;
							GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps = false;
							audio.PlayOneShot(ButtonClick);
						}
					}
					
					if(OptionClicked){  //OPTION btn is being clicked.
						
						if(!QualityClicked){  //CHANGE QUALITY btn is not being clicked.
							// The skin matters for the slider, the only control in this panel
							// drawn without an explicit style.
							GUI.skin = sliderStyle;
							GUI.Label(new Rect(Screen.width/2-Screen.width*0.22f/2,Screen.height*0.15f,Screen.width*0.22f,Screen.height*0.12f),"VOLUME", labelStyle2);
							// The returned value goes straight into h_slider; FixedUpdate saves it
							// and sets the volume on its next step.
							h_slider = GUI.HorizontalSlider (new Rect(Screen.width/2-Screen.width*0.22f/2, Screen.height*0.3f, Screen.width*0.22f,Screen.height *0.02f), h_slider, 0.0f, 50.0f);
							if(GUI.Button (new Rect(Screen.width/2-Screen.width*0.22f/2,Screen.height/2.5f,Screen.width*0.22f,Screen.height*0.12f),"SOUND : " + AudioState, buttonStyle)) {
								audio.PlayOneShot(ButtonClick);
								// ToggleSound only writes PlayerPrefs; the listener pause and the
								// AudioState shown on this button change once FixedUpdate rereads
								// the key.
								ToggleSound();
							}
							if(GUI.Button (new Rect(Screen.width/2-Screen.width*0.22f/2,Screen.height/1.8f,Screen.width*0.22f,Screen.height*0.12f),"CHANGE QUALITY", buttonStyle)) {
								audio.PlayOneShot(ButtonClick);
								// OptionClicked stays set, so DONE on the quality panel returns to
								// this panel, not to the main screen.
								QualityClicked = true;
							}
							if(GUI.Button (new Rect(Screen.width/1.2f-Screen.width*0.1f/2,Screen.height/1.15f,Screen.width*0.1f,Screen.height*0.1f),"DONE", buttonStyle)) {
								OptionClicked = false;
								showPlay = true;
								showUpgrade = true;
								showhelp = true;
								GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps = true;
								audio.PlayOneShot(ButtonClick);
							}

						}
						
						if(QualityClicked){  //CHANGE QUALITY btn is being clicked
							GUI.Label(new Rect(Screen.width/2-Screen.width*0.25f/2,Screen.height/2-Screen.height*0.75f/2,Screen.width*0.25f,Screen.height*0.15f), "QUALITY SETTING", labelStyle);
							if(GUI.Button(new Rect(Screen.width/2-Screen.width*0.2f/2,Screen.height*0.3f,Screen.width*0.2f,Screen.height*0.1f),"LOW", buttonStyle)){
								// Applied immediately and saved; FixedUpdate then reapplies the
								// same level from the key each step and moves hover_back to this
								// row.
								PlayerPrefs.SetInt("Quality",-1);
								QualitySettings.SetQualityLevel(1);
								audio.PlayOneShot(ButtonClick);
							}
							if(GUI.Button(new Rect(Screen.width/2-Screen.width*0.2f/2,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.1f),"MEDIUM", buttonStyle)){
								PlayerPrefs.SetInt("Quality",0);
								QualitySettings.SetQualityLevel(3);
								audio.PlayOneShot(ButtonClick);
							}
							if(GUI.Button(new Rect(Screen.width/2-Screen.width*0.2f/2,Screen.height*0.7f,Screen.width*0.2f,Screen.height*0.1f),"HIGH", buttonStyle)){
								PlayerPrefs.SetInt("Quality",1);
								QualitySettings.SetQualityLevel(5);
								audio.PlayOneShot(ButtonClick);
							}
							// Re-activated on every pass while the quality panel is open; its DONE
							// hides it again.
							hover_back.SetActive(true);
							if(GUI.Button (new Rect(Screen.width/1.2f-Screen.width*0.1f/2,Screen.height/1.15f,Screen.width*0.1f,Screen.height*0.1f),"DONE", buttonStyle)) {
								QualityClicked = false;
								hover_back.SetActive(false);
								audio.PlayOneShot(ButtonClick);
							}
						}
					}
				}
				
				// helpwindow
				else if(GUI.Button (new Rect(Screen.width/2 - Screen.width*0.08f/2,Screen.height-Screen.height*0.1f,Screen.width*0.08f,Screen.height*0.1f),"OK", buttonStyle)) {
					// While help is open, this OK button is the only control drawn; it undoes what
					// HELP did.
					helpwindow = false;
					GameObject.Find("HelpScreen").renderer.enabled = false;
					GameObject.Find("Chartboost").GetComponent<ChartboostMenu>().showmoreapps = true;
					audio.PlayOneShot(ButtonClick);
				}
			}
			else{ // Level selecter on
				
				//********************** Level Names : SniperMap# As in the Hierarchy File 
				levelselecter.SetActive(true);
				// levelselecter is re-activated on each pass while SelectingLevel holds; BACK
				// deactivates it once and clearing the flag stops further passes.
				GUI.Label(new Rect(Screen.width/2-Screen.width*0.25f/2,Screen.height*0.12f,Screen.width*0.25f,Screen.height*0.15f), "SELECT LEVEL", labelStyle3);
				
				// After LoadLevel starts a load, showbutton is false and BACK is no longer drawn.
				if(showbutton){
					if(GUI.Button (new Rect(Screen.width/1.2f-Screen.width*0.1f/2,Screen.height/1.15f,Screen.width*0.1f,Screen.height*0.1f),"BACK", buttonStyle)) {
						SelectingLevel = false;
						levelselecter.SetActive(false);
						audio.PlayOneShot(ButtonClick);
					}
				}
			}
		}
		
	}
	
	// Switch On/Off audio listener using PlayerPrefs
	void ToggleSound(){
		// Each press flips mute, so two presses before the next physics step still alternate;
		// FixedUpdate then resets mute from the saved string.
		if(!mute){ // If sound is on
			mute = true;
			PlayerPrefs.SetString("SOUND","OFF");
		}
		else if(mute){ // If sound is off
			mute = false;
			PlayerPrefs.SetString("SOUND","ON");
		}
	}
	
	/// <summary>
	/// Always starts loading SniperMap1; the coroutine keeps running across frames until the load
	/// reports done.
	/// </summary>
	public void LoadLevel(){
		StartCoroutine(ShowLoading("SniperMap1"));
	}
	
	// Show Spining Bar for Loading status
	IEnumerator ShowLoading(string level){
		showbutton = false;
		LoadingText.SetActive(true);
		Progressbar.SetActive(true);
		// LoadLevelAsync switches scenes by itself when finished; the loop below only reports
		// progress meanwhile.
		AsyncOperation async = Application.LoadLevelAsync(level);
			while(!async.isDone){
				// async.progress runs from 0 to 1; levelProgress is the load's percentage.
				levelProgress = (int)(async.progress*100);
				// The bar is nudged right by progress/25 every frame, so its movement adds up: at
				// progress 0.5 it moves 0.02 units a frame, and faster as the load nears the end.
				Progressbar.transform.localPosition = new Vector3(Progressbar.transform.localPosition.x + (async.progress/25),Progressbar.transform.localPosition.y,Progressbar.transform.localPosition.z);
				// Waits one frame between updates.
				yield return null;
			}
	}
	
}
