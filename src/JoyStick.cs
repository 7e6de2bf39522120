/*
 * Turns drags on this object's GUITexture into pitch and yaw for the Player transform. Update
 * stores each touch index in static currTouch before OnTouchBegan reads it, so the finger that
 * began on the texture becomes Touch2Watch.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{
    public float pitch = 0.0f;
    public float yaw = 0.0f;
	public float Rotatespeed;
	[HideInInspector]
    public int Touch2Watch = 0;
	public Transform Player;
	public Vector3 startpos;
	public Vector3 endPos;
	public int invertPitch=1;
	public static int currTouch=0;
	
	void OnTouchBegan() {
	
		Touch2Watch=Input.GetTouch(currTouch).fingerId;
	}
	
	public void OnTouchMoved () {
		
		foreach (Touch touch in Input.touches) {
			if (touch.fingerId == Touch2Watch) {
				// Scaled by Time.deltaTime, so rotation halts at timeScale 0; a 10-pixel upward
				// drag at speed 25 and 0.02 s lowers pitch by 5.
				pitch -= touch.deltaPosition.y * Rotatespeed * Time.deltaTime;
				yaw += touch.deltaPosition.x * Rotatespeed * Time.deltaTime;
			}
		}
		pitch = Mathf.Clamp (pitch, -80, 80);
		
		Player.eulerAngles = new Vector3 (pitch , yaw, 0.0f);
	}

	
	public void SetRotation(float posPitch,float posYaw) {
		
		pitch = posPitch;
		yaw = posYaw;
	}
	
	void ReduceRotation() {
		
		Rotatespeed = 7.5f;
		
	}
	
	void ResetRotation() {
		
		Rotatespeed = 25;
		
	}
	
	void Update() {
		if (Input.touches.Length <= 0) {
                } //No touches

        else {
                for (int i = 0; i < Input.touchCount; i++)
				{
					currTouch=i;
                    if(guiTexture!=null)
                    {
						if(guiTexture.HitTest(Input.GetTouch(i).position))
						{
							if(Input.GetTouch(i).phase==TouchPhase.Began)
							{
								OnTouchBegan();
							}
							if(Input.GetTouch(i).phase==TouchPhase.Moved)
							{
								OnTouchMoved();
							}
						}
                    }
        }
    }
	}
}
