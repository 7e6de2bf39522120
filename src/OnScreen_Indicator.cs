/*
 * Does nothing: Start and Update both have empty bodies.
 */
using UnityEngine;

public class OnScreen_Indicator : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		
	}
}
