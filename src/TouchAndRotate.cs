/*
 * Turns its transform about the local Y axis at 20 degrees per second while rotate is set, and a
 * one-finger drag adds more turning.
 */
using UnityEngine;

public class TouchAndRotate : MonoBehaviour {
	public float CameraRotationSpeed = 10f;
	public Vector3 touchposition;
	public bool rotate = false;
	static private int count = 0;

	void Start(){
	}

	void Update () {
		if(rotate){
			transform.Rotate (0,  - Time.deltaTime * 20, 0 ,Space.Self);
		}

		if(Input.touchCount > 0){
			count += Input.touchCount;
		}

		//Rotating Player with touch
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				touchposition = Input.GetTouch(0).deltaPosition;
				Vector3 rotateVal = transform.rotation.eulerAngles;
				// Dragging right lowers the yaw: a 5-pixel move at speed 10 turns by -10 degrees.
				rotateVal.y += -touchposition.x * CameraRotationSpeed *0.2f;
				rotateVal.y = Mathf.SmoothStep(rotateVal.y, rotateVal.y, Time.deltaTime) ;
				transform.rotation = Quaternion.Euler(rotateVal); 
			}
		}
	}
}
