/*
 * Shifts this object from its start position by 0.01 units for each pixel the mouse is from screen
 * centre.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	private Vector3 startPos;
	
	void Start(){
		startPos = transform.position;
	}
	
	void Update () {
		transform.position = startPos + (Input.mousePosition - new Vector3(Screen.width/2, Screen.height/2,0)) * .01f;
	}
}
