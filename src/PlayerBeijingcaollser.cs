/*
 * Sets the attached camera's background once, in Awake, by matching the active scene's name: most
 * listed scenes get a solid fill colour, while Space, GameTutorial and Online switch to skybox
 * clearing, and any other scene keeps the camera's inspector settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBeijingcaollser : MonoBehaviour {
	
	Camera cam;

	void Awake(){

		cam = GetComponent<Camera>();

		if(SceneManager.GetActiveScene().name.Equals("haungtu")){
			

			// Channels are written as 0–255 and the whole Color is divided by 255 to reach Unity's
			// 0–1 range, so 238 becomes about 0.93.
			cam.backgroundColor = new Color(238,158,102,255)/255;
			cam.clearFlags = CameraClearFlags.SolidColor;
		}else if(SceneManager.GetActiveScene().name.Equals("Space") || SceneManager.GetActiveScene().name.Equals("GameTutorial") || SceneManager.GetActiveScene().name.Equals("Online")){


			cam.backgroundColor = new Color(40,0,90,255)/255;
			cam.clearFlags = CameraClearFlags.Skybox;
		}else if(SceneManager.GetActiveScene().name.Equals("bingchuan") || SceneManager.GetActiveScene().name.Equals("Online2")){

			// bingchuan, Online2 and bingshan end up with the same colour, set in two separate
			// branches.
			cam.backgroundColor = new Color(185,212,227,255)/255;
			cam.clearFlags = CameraClearFlags.SolidColor;
		}else if(SceneManager.GetActiveScene().name.Equals("bingshan")){

			cam.backgroundColor = new Color(185,212,227,255)/255;
			cam.clearFlags = CameraClearFlags.SolidColor;
		}else if(SceneManager.GetActiveScene().name.Equals("shamo")){

			cam.backgroundColor = new Color(219,198,108,255)/255;
			cam.clearFlags = CameraClearFlags.SolidColor;
		}else if(SceneManager.GetActiveScene().name.Equals("shidi") || SceneManager.GetActiveScene().name.Equals("Online3")){

			cam.backgroundColor = new Color(180,233,209,255)/255;
			cam.clearFlags = CameraClearFlags.SolidColor;
		}



	}


	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
