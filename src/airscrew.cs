using UnityEngine;

public class airscrew : MonoBehaviour {
	/// <summary>
	/// 飞机对象
	/// </summary>
	private plane airplane;

	private float maxSpeed;

	private Rigidbody planeRigibody;

	// Use this for initialization
	void Start () {
		airplane=GameObject.Find("GamePlane").GetComponent<plane>();
		planeRigibody=airplane.rigidbody;
		// Holds 1/flySpeedMax, which must be nonzero; at top speed the blade turns 3000 degrees
		// per second.
		maxSpeed=1/airplane.flySpeedMax;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (	 0 , 0, airplane.flySpeed* maxSpeed*3000* Time.deltaTime );

	}
}
