using UnityEngine;

public class airscrew : MonoBehaviour {
	/// <summary>
	/// 飞机对象
	/// </summary>
	private plane airplane;

	private float inverseMaxSpeed;

	private Rigidbody planeRigibody;

	// Use this for initialization
	void Start () {
		airplane=GameObject.Find("GamePlane").GetComponent<plane>();
		planeRigibody=airplane.rigidbody;
		// flySpeedMax must be nonzero; at top speed the blade turns 3000 degrees per second.
		inverseMaxSpeed=1/airplane.flySpeedMax;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (	 0 , 0, airplane.flySpeed* inverseMaxSpeed*3000* Time.deltaTime );

	}
}
