/*
 * Each frame projects this object's offset position to screen space and flips y, since GUI
 * coordinates start at the top, then draws a 50 by 40 texture there.
 */
using UnityEngine;

public class GUIHealth : MonoBehaviour {

	public Vector3 pos;
	public float xOffset;
	public float yOffset;
	public Texture aTexture;
	
	void Update()
	{
		pos=Camera.main.WorldToScreenPoint(new Vector3(transform.position.x+xOffset,transform.position.y+yOffset,transform.position.z));
		
		
		pos.y=Screen.height-pos.y;
	}
	
	void OnGUI()
	{	
		GUI.DrawTexture(new Rect(pos.x,pos.y,50,40),aTexture,ScaleMode.ScaleToFit,true,10f);
	}
}
