using UnityEngine;

public class SaveTesting2 : MonoBehaviour {
	public int points;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Logs the stored "TotalPoint" each frame while S is held; an unset key reads 0.
		if(Input.GetKey(KeyCode.S)){
		points = PlayerPrefs.GetInt("TotalPoint");
		Debug.Log (points);
		}
		
	}
}
