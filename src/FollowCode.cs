using UnityEngine;

/// <summary>
/// Follows the target on X and Y but keeps Z at 0, so it stays on the UI plane.
/// </summary>
public class FollowCode : MonoBehaviour {
	public Transform targer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(targer.transform.position.x,targer.transform.position.y,0);
	}
}
