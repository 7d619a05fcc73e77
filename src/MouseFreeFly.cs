/*
 * Moves and turns the object each frame as a free-flying camera: input axes drive local
 * translation and rotation, scaled by frame time, with Left Shift multiplying everything tenfold.
 */
using UnityEngine;

public class MouseFreeFly : MonoBehaviour {
	
	float moveFactor = 5.0f;
	float rotFactor = 20f;
	Vector3 lookAngle = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		float boost = 1f;
		if(Input.GetKey(KeyCode.LeftShift)){
			boost = 10;
		}
		
		
		float x = Input.GetAxis("Horizontal") * Time.deltaTime * moveFactor * boost;
		float y = Input.GetAxis("Vertical") * Time.deltaTime * moveFactor * boost;
		float mousey = -Input.GetAxis("Mouse Y") * Time.deltaTime * rotFactor * boost;
		float mousex = Input.GetAxis("Mouse X") * Time.deltaTime * rotFactor * boost;
			
		// The scroll wheel rolls around the local z axis, with an extra 100x factor over mouse
		// turning.
		float mousescroll = Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * rotFactor * 100.0f * boost;
		
		lookAngle.y = mousex;
		lookAngle.x = mousey;
		lookAngle.z = mousescroll;
		
		transform.Rotate( lookAngle , Space.Self);
		transform.Translate (x, 0 , y);
		
	}
}
