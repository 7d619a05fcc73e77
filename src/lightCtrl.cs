/*
 * Sweeps a light along local x at Speed times the plane's flySpeed, at most 2000 per frame, and
 * wraps it from end to start. It is held at start unless the camera is in first view.
 */
using UnityEngine;

public class lightCtrl : MonoBehaviour {
	public float start=-609.386f;
	public float end=570.7488f;
	public float Speed=60;
	void Start () {
	
	}
	
	void Update () {
		Vector3 targetPoint=transform.localPosition;
		float dr=Time.deltaTime*(Speed*GameObject.Find("GamePlane").GetComponent<plane>().flySpeed);
		if(dr>2000){dr=2000;}
		targetPoint.x+=dr;
		if(targetPoint.x>end){
			targetPoint.x=start;
		}
		if(!GameObject.Find("GamePlane").GetComponent<plane>().ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
			targetPoint.x=start;
		}
		transform.localPosition=targetPoint;
	}
}
