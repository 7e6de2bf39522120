/*
 * Shows a Play button that slides in from the left. Clicking it opens a full-screen window whose
 * loading bar fills at a fixed rate, driven by a counter rather than any real load. Each Update
 * steps that counter, then the button animation, and then derives flags from the whole-number
 * percentage. lb1 to lb3 rotate every ten percent, and box1 to box5 are set at 20, 40, 60, 80 and
 * 99 and are never cleared.
 */
using UnityEngine;

public class MyMenus : MonoBehaviour {
	public float Pbutton = 1.0f;
	public float maxlength = 100.0f;
	public GUIStyle mystyle;
	public bool win;
	public GUIStyle bar;
	public GUIStyle bar1;
	public GUIStyle load;
	public GUIStyle per;
	public GUIStyle windowstyle;
	public float loadingbar;
	public float currlength;
	public int percentage;
	public bool btn;
	public bool btnanimation;
	public Texture2D emptybox;
	public Texture2D fullbox;
	public Texture2D fullminibox;
	public Texture2D emptyminibox;
	public bool box1;
	public bool box2;
	public bool box3;
	public bool box4;
	public bool box5;
	public float loadbox1;
	public float loadbox2;
	public float loadbox3;
	public float loadbox4;
	public float loadbox5;
	public float loadbox6;
	public bool lb1;
	public bool lb2;
	public bool lb3;
	public bool win1;
	
	void Start (){
		// Before Play is clicked, the bar is drawn at full width, the same Screen.width/2.85 as
		// its background box.
		loadingbar = Screen.width/2.85f;
		btnanimation = true;
	}
	
	void Update (){
		Loadbar();
		
		AnimateButton();
		
		// The lb flags cycle with period 30: 10, 40, 70 and 100 set lb1; 20, 50 and 80 set lb2;
		// 30, 60 and 90 set lb3. Between these values the last state is kept.
		if(percentage == 10){
			lb1 = true;
			lb2 = false;
			lb3 = false;
		}
		
		if(percentage == 20){
			lb1 = false;
			lb2 = true;
			lb3 = false;
		}
		
		if(percentage == 30){
			lb1 = false;
			lb2 = false;
			lb3 = true;
		}
		
		if(percentage == 40){
			lb1 = true;
			lb2 = false;
			lb3 = false;
		}
		
		if(percentage == 50){
			lb1 = false;
			lb2 = true;
			lb3 = false;
		}
		
		if(percentage == 60){
			lb1 = false;
			lb2 = false;
			lb3 = true;
		}
		
		if(percentage == 70){
			lb1 = true;
			lb2 = false;
			lb3 = false;
		}
		
		if(percentage == 80){
			lb1 = false;
			lb2 = true;
			lb3 = false;
		}
		
		if(percentage == 90){
			lb1 = false;
			lb2 = false;
			lb3 = true;
		}
		
		if(percentage == 100){
			lb1 = true;
			lb2 = false;
			lb3 = false;
		}
		
		if(btn){
			// The filled part is the box width times currlength/100, e.g. a 400-pixel box at 50
			// percent gives 200.
			loadingbar = Screen.width/2.85f * (currlength/maxlength);
		}
		
		if(percentage == 20){
			box1 = true;
		}
		
		if(percentage == 40){
			box2 = true;
		}
		
		if(percentage == 60){
			box3 = true;
		}
		
		if(percentage == 80){
			box4 = true;
		}
		
		if(percentage == 99){
			box5 = true;
		}
		
	}
	
	void OnGUI (){
		
		if(win){
			Rect myRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
			
			myRect = GUI.Window(0, myRect, DoMyWindow, "");
		}
		
		// Both buttons sit at Pbutton/0.8, so they come to rest at x 500 once AnimateButton stops
		// at 400.
		if(GUI.Button(new Rect(Pbutton/0.8f ,  Screen.height/2 , 200 , 70), "Play")){
			win = true;
			btn = true;
		}
		
		GUI.Button(new Rect(Pbutton/0.8f ,  Screen.height/1.5f  ,200 , 70), "Options");
	}
	
	void AnimateButton(){
		if(btnanimation){
			if(Pbutton < 400f){
				// From 1, 27 steps of 15 reach 406, and the clamp below sets it to exactly 400.
				Pbutton = Pbutton + 15;
			}
			
			if(Pbutton > 400f){
				Pbutton = 400f;
			}
		}
	}
	
	void DoMyWindow(int windowID){
		
		GUI.Label (new Rect (Screen.width/2.5f,Screen.height/3,100,100),"Loading");
		GUI.Box ( new Rect(Screen.width/3,250,Screen.width/2.85f,20), "" );
		GUI.Box ( new Rect(Screen.width/3,250,loadingbar,20), "" );
		GUI.Label (new Rect (Screen.width/3,280,Screen.width/3,20),"" + percentage.ToString () + "%",per);
		
	}
	public void Loadbar(){
		if(btn){
			// Advances 0.2 per frame, so reaching 100 takes 500 frames and each whole percentage
			// holds for about five frames.
			currlength += 0.2f;
			
			if(currlength < 0){
				currlength = 0;
			}
			
			if(currlength > 100){
				currlength = 100;
			}
			percentage = (int)(currlength);
			
			if(percentage == 20){
				// Runs on each frame that percentage reads 20, marking this object to survive
				// scene loads.
				DontDestroyOnLoad(this);
			}
			
			if(percentage == 100){
				win1 = true;
			}
		}
	}
}
