/*
 * Runs the in-game pause overlay once Activate has been called. Escape or the || button freezes
 * time, blurs the listed cameras, and disables joysticks, score, barriers and the player. It then
 * slides a menu in by raising x each frame. RESUME, RESTART and MAIN MENU slide the menu back out,
 * and the chosen action runs only once x reaches -0.5. Volume and quality use the same PlayerPrefs
 * keys as the main menu and are reapplied every frame.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {
	GameObject Score;
	GameObject[] Barriers;
	/// <summary>
	/// x drives the slide: the action buttons sit at Screen.width*(1-x) and the quality buttons at
	/// Screen.height*x, so 0.3 puts the column at 70 percent of the width and -0.5 pushes it past
	/// the right edge.
	/// </summary>
	public float x;
	public float y;
	public bool pauseClicked;
	/// <summary>
	/// While false, neither the || button nor Escape can pause, and OnGUI draws nothing.
	/// </summary>
	bool enables;
	/// <summary>
	/// animate slides the menu in and disAnimate slides it out; Resume, Restart and Menu record
	/// which action runs when the slide-out ends.
	/// </summary>
	bool animate;
	bool disAnimate;
	bool Resume;
	bool Restart;
	bool Menu;
	public Camera[] BlurCam;
	public GameObject Textures;
	public GUIStyle PauseStyle;
	public GUIStyle buttonStyle;
	public GUIStyle labelStyle;
	public GUIStyle labelStyle2;
	public GUISkin sliderStyle;
	public AudioClip ButtonClip;
	int CurrQuality;
	public float h_slider;
	public GameObject Indicator;
	public GameObject hover_back;
	bool showoption;
	
	void Start () {
		foreach(Camera cam in BlurCam){
			cam.GetComponent<BlurEffect>().enabled = false;
		}

		Textures.SetActive(true);
		// Score and the barriers are looked up once, so barriers tagged after Start are neither
		// paused nor resumed.
		Score = GameObject.Find("Score");
		Barriers = GameObject.FindGameObjectsWithTag("Barrier");
		hover_back.SetActive(false);
		PauseStyle.fontSize = Screen.height/18;
		buttonStyle.fontSize = Screen.height/22;
		labelStyle.fontSize = Screen.height/15;
		labelStyle2.fontSize = Screen.height/18;
		animate = false;
		disAnimate = false;
		Resume = false;
		Restart = false;
		Menu = false;
		showoption = true;
		// A missing slider key reads as 0 here, unlike the main menu's default of 50.
		h_slider = PlayerPrefs.GetFloat("slider");
	}
	
	void Update () {
		// The coroutine runs its body straight through to its single yield, so each call performs
		// one animation step at once; Update still runs while timeScale is 0, which lets the slide
		// play during the pause.
		StartCoroutine(ButtonAnimation());
		PlayerPrefs.SetFloat ("slider", h_slider);
		h_slider = PlayerPrefs.GetFloat ("slider");
		AudioListener.volume = h_slider/50;

		CurrQuality = PlayerPrefs.GetInt("Quality");
		// hover_back x values 0.2, 0.5 and 0.8 are the centres of the LOW, MEDIUM and HIGH
		// buttons: LOW spans 0.1 to 0.3 of the width, MEDIUM 0.4 to 0.6, HIGH 0.7 to 0.9.
		if(CurrQuality == -1){
			QualitySettings.SetQualityLevel(1,true);
			hover_back.transform.position = new Vector3(0.2f,0.645f,0);
		}
		if(CurrQuality == 0){
			QualitySettings.SetQualityLevel(3,true);
			hover_back.transform.position = new Vector3(0.5f,0.645f,0);
		}
		if(CurrQuality == 1){
			QualitySettings.SetQualityLevel(5,true);
			hover_back.transform.position = new Vector3(0.8f,0.645f,0);
		}

		if(enables){
			// Same steps as the || button in OnGUI; pauseClicked keeps a held key from pausing
			// again.
			if(!pauseClicked && Input.GetKey (KeyCode.Escape)){
				GameObject.Find("Reload").guiTexture.enabled = false;
				Indicator.SetActive(false);
				JoyStick[] JS = FindObjectsOfType(typeof(JoyStick)) as JoyStick[];
				foreach (JoyStick m in JS) {
					m.GetComponent<JoyStick>().enabled = false;
				}
				foreach(Camera cam in BlurCam){
					cam.GetComponent<BlurEffect>().enabled = true;
				}
				Textures.SetActive(false);
				pauseClicked = true;
				// timeScale is global, so gameplay stops while this script keeps animating through
				// frame-based steps.
				Time.timeScale = 0;
				Score.GetComponent<ScoreUpdate>().Deactivate();
				foreach (GameObject bar in Barriers) {
					bar.GetComponent<BarrierHealth>().Deactivate();
				}
				animate = true;
				disAnimate = false;
				// With RequireReceiver, Unity logs an error if the found object has no matching
				// method; both objects are looked up by name each time.
				GameObject.Find("Player").SendMessage("Disables",SendMessageOptions.RequireReceiver);
				GameObject.Find("DifficultyManager").SendMessage("HideBox",SendMessageOptions.RequireReceiver);
				audio.PlayOneShot(ButtonClip);
			}
		}
	}

	void OnGUI() {
		if(enables){
			if(!pauseClicked){
				// A square 0.06 screen widths on a side, its left edge 0.08 widths from the right.
				if(GUI.Button(new Rect(Screen.width-Screen.width*0.08f,10,Screen.width*0.06f,Screen.width*0.06f),"||", PauseStyle)) {
					GameObject.Find("Reload").guiTexture.enabled = false;
					Indicator.SetActive(false);
					JoyStick[] JS = FindObjectsOfType(typeof(JoyStick)) as JoyStick[];
					foreach (JoyStick m in JS) {
						m.GetComponent<JoyStick>().enabled = false;
					}
					foreach(Camera cam in BlurCam){
						cam.GetComponent<BlurEffect>().enabled = true;
					}
					Textures.SetActive(false);
					pauseClicked = true;
					Time.timeScale = 0;
					Score.GetComponent<ScoreUpdate>().Deactivate();
					foreach (GameObject bar in Barriers) {
						bar.GetComponent<BarrierHealth>().Deactivate();
					}
					animate = true;
					disAnimate = false;
					GameObject.Find("Player").SendMessage("Disables",SendMessageOptions.RequireReceiver);
					GameObject.Find("DifficultyManager").SendMessage("HideBox",SendMessageOptions.RequireReceiver);
					audio.PlayOneShot(ButtonClip);
				}
			}
			if(pauseClicked){
				if (GUI.Button(new Rect(Screen.width-Screen.width*x,Screen.height-Screen.height*0.45f,Screen.width*0.22f,Screen.height*0.1f),"RESUME", buttonStyle)) {
					// Controls come back at once, but time stays frozen until ButtonAnimation
					// finishes the slide-out and clears pauseClicked.
					this.Indicator.SetActive(true);
					JoyStick[] JS = FindObjectsOfType(typeof(JoyStick)) as JoyStick[];
					foreach (JoyStick m in JS) {
						m.GetComponent<JoyStick>().enabled = true;
					}
					foreach(Camera cam in BlurCam){
						cam.GetComponent<BlurEffect>().enabled = false;
					}
					Textures.SetActive(true);
					disAnimate = true;
					animate = false;
					Resume = true;
					GameObject.Find("Reload").guiTexture.enabled = true;
					GameObject.Find("Player").SendMessage("Enables",SendMessageOptions.RequireReceiver);
					GameObject.Find("DifficultyManager").SendMessage("ShowBox",SendMessageOptions.RequireReceiver);
					hover_back.SetActive(false);
					audio.PlayOneShot(ButtonClip);
				}
				// RESTART and MAIN MENU only record the choice; the scene load waits until the
				// slide-out ends.
				if (GUI.Button(new Rect(Screen.width-Screen.width*x,Screen.height-Screen.height*0.3f,Screen.width*0.22f,Screen.height*0.1f),"RESTART", buttonStyle)) {
					disAnimate = true;
					animate = false;
					Restart = true;
					hover_back.SetActive(false);
					audio.PlayOneShot(ButtonClip);
				}
				if (GUI.Button(new Rect(Screen.width-Screen.width*x,Screen.height-Screen.height*0.15f,Screen.width*0.22f,Screen.height*0.1f),"MAIN MENU", buttonStyle)) {
					disAnimate = true;
					animate = false;
					Menu = true;
					hover_back.SetActive(false);
					audio.PlayOneShot(ButtonClip);
				}

				//Option
				GUI.skin = sliderStyle;
				// showoption is cleared once RESTART or MAIN MENU fires, hiding volume and quality
				// during the load.
				if(showoption){
					GUI.Label(new Rect(Screen.width/2-Screen.width*0.35f,Screen.height*0.62f,Screen.width*0.22f,Screen.height*0.12f),"VOLUME", labelStyle2);
					h_slider = GUI.HorizontalSlider (new Rect(Screen.width/2-Screen.width*0.35f, Screen.height*0.75f, Screen.width*0.22f,Screen.height *0.02f), h_slider, 0.0f, 50.0f);

					GUI.Label(new Rect(Screen.width/2-Screen.width*0.25f/2,Screen.height*0.15f,Screen.width*0.25f,Screen.height*0.15f), "QUALITY", labelStyle);
					// The quality buttons share y = Screen.height*x, so they drop from the top as
					// the panel slides in; at x 0.3 they sit at 30 percent of the height.
					if(GUI.Button(new Rect(Screen.width/2-Screen.width*0.8f/2,Screen.height*x,Screen.width*0.2f,Screen.height*0.12f),"LOW", buttonStyle)){
						PlayerPrefs.SetInt("Quality",-1);
						QualitySettings.SetQualityLevel(1,true);
						audio.PlayOneShot(ButtonClip);
					}
					if(GUI.Button(new Rect(Screen.width/2-Screen.width*0.2f/2,Screen.height*x,Screen.width*0.2f,Screen.height*0.12f),"MEDIUM", buttonStyle)){
						PlayerPrefs.SetInt("Quality",0);
						QualitySettings.SetQualityLevel(3,true);
						audio.PlayOneShot(ButtonClip);
					}
					if(GUI.Button(new Rect(Screen.width/2-Screen.width*-0.4f/2,Screen.height*x,Screen.width*0.2f,Screen.height*0.12f),"HIGH", buttonStyle)){
						PlayerPrefs.SetInt("Quality",1);
						QualitySettings.SetQualityLevel(5,true);
						audio.PlayOneShot(ButtonClip);
					}				
				}
			}
		}
	}

	IEnumerator ButtonAnimation(){
		if(animate){
			// x climbs 0.05 per frame toward 0.3; once it is no longer below that, each call shows
			// hover_back.
			if(x<0.3){
				x += 0.05f;
			}
			else{
				hover_back.SetActive(true);
			}
		}
		
		if(disAnimate){
			// The slide-out stops at -0.5; from then on each frame runs the recorded action.
			if(x>-0.5){
				x -= 0.05f;
			}
			else{
				if(Resume){
					// Clearing Resume makes the resume happen once; pauseClicked false lets the ||
					// button and Escape pause again.
					Resume = false;
					pauseClicked = false;
					Time.timeScale = 1;
					Score.GetComponent<ScoreUpdate>().Activate();
					foreach (GameObject bar in Barriers) {
						bar.GetComponent<BarrierHealth>().Activate();
					}
				}
				if(Restart){
					showoption = false;
					Application.LoadLevel(Application.loadedLevel);
					// timeScale is set back to 1 so the loaded scene does not start frozen.
					Time.timeScale = 1;
				}
				if(Menu){
					showoption = false;
					Application.LoadLevel("MainMenu");
					Time.timeScale = 1;
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Turns pausing on; DeActivate turns it off and also stops OnGUI from drawing an open menu.
	/// </summary>
	public void Activate(){
		enables = true;
	}
	
	public void DeActivate(){
		enables = false;
	}
}
