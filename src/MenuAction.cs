using UnityEngine;

public class MenuAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Game screens can leave timeScale at 0, so the menu restores normal time.
		Time.timeScale=1;
	}
	
	// Update is called once per frame
	void Update () {
	 
	}
	
	/// <summary>
	/// Each difficulty loads its level by scene name.
	/// </summary>
	void OnEasy()
	{
		Application.LoadLevel("SniperLevel1");
	}
	
	void OnMedium()
	{
		Application.LoadLevel("SniperLevel2");
	}
	
	void OnHard()
	{
		Application.LoadLevel("SniperLevel3");
	}
}
