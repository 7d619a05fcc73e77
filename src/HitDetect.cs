using UnityEngine;

/// <summary>
/// ishit tracks trigger contact with anything not on layer 11; an exit from any such collider
/// clears it, even if others still overlap.
/// </summary>
public class HitDetect : MonoBehaviour {
	public bool ishit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer!=11){
			ishit = true;
		}
   	}
	void OnTriggerExit(Collider other) {
		if(other.gameObject.layer!=11){
			ishit = false;
		}
   	}
}
