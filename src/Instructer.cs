/*
 * Holds the level paused behind an instruction screen until OK is pressed. Start freezes time and
 * disables the player and the Reload texture. The OK button reverses this, activates score, pause
 * menu and each Barrier-tagged object's BarrierHealth, and shows the difficulty box.
 */
using UnityEngine;

public class Instructer : MonoBehaviour {
	
	private bool Starter;
	private GameObject Pause;private GameObject Score;
	private GameObject[] Barriers;
	public GUIStyle BoxStyle;
	public GUIStyle ButtonStyle;
	public AudioClip ButtonClip;
	
	void Start () {
		Time.timeScale = 0;
		Starter=true;
		Pause=GameObject.Find("InGameMenu");
		Score=GameObject.Find("Score");
		Barriers=GameObject.FindGameObjectsWithTag("Barrier");
		GameObject.Find("Player").SendMessage("Disables",SendMessageOptions.RequireReceiver);
		GameObject.Find("Reload").guiTexture.enabled=false;
		BoxStyle.fontSize = (Screen.height)/20;
		ButtonStyle.fontSize = (Screen.height)/25;
	}
	
	void OnGUI () {
		if(Starter)
		{
		GUI.Box(new Rect(0,0,Screen.width,Screen.height),"PROTECT THE BARRIERS FROM\n\nGETTING DESTROYED BY ZOMBIES\n\nAND SAVE THE SURVIVORS",BoxStyle);
		if (GUI.Button (new Rect((Screen.width)/2-((Screen.width)*0.07f)/2,(Screen.height)/1.6f,(Screen.width)*0.07f,(Screen.width)*0.07f), "OK",ButtonStyle)) 
		{
			audio.PlayOneShot(ButtonClip);
			Starter=false;
			Time.timeScale=1;
			Score.GetComponent<ScoreUpdate>().Activate();
			Pause.GetComponent<PauseMenu>().Activate();
			// Each object tagged Barrier must carry a BarrierHealth component; Activate sets
			// Initiate, which starts its health bar and slides its button toward Y.
			foreach(GameObject barrier in Barriers)
			{
				barrier.GetComponent<BarrierHealth>().Activate();
			}
			GameObject.Find("Player").SendMessage("Enables",SendMessageOptions.RequireReceiver);
			GameObject.Find("Reload").guiTexture.enabled=true;
			GameObject.Find("DifficultyManager").SendMessage("ShowBox",SendMessageOptions.RequireReceiver);
		}
		}
	}
}
