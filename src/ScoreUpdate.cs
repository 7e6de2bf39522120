/*
 * Draws the points and zombie-kill counts in the top-left corner on every GUI pass, but only
 * between Activate and Deactivate; nothing here changes the counts.
 */
using UnityEngine;

public class ScoreUpdate : MonoBehaviour {
	
	public int ScoreCount;
	public int ZombieKilled;
	public bool Complete;
	bool Active;
	
	void OnGUI () {
		if(Active)
		{
			GUI.Label(new Rect((Screen.width)*0.02f,(Screen.height)*0.02f,(Screen.width)*0.25f,(Screen.height)*0.08f),"POINTS :"+ScoreCount);
			GUI.Label(new Rect((Screen.width)*0.02f,(Screen.height)*0.1f,(Screen.width)*0.25f,(Screen.height)*0.08f),"ZOMBIE KILLED :"+ZombieKilled);
		}
	}
	
	public void Activate()
	{
		Active=true;
	}
	
	public void Deactivate()
	{
		Active=false;
	}
}
