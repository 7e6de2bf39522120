using UnityEngine;

public class ChangeTexture : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// While Q is held, the texture is loaded by path every frame.
		if(Input.GetKey(KeyCode.Q))
		{
			Texture texture=(Texture)Resources.LoadAssetAtPath("Assets/MyTextures/bluebutton.png",typeof(Texture));
			renderer.material.mainTexture=texture;
		}
	}
}
