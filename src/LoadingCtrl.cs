using UnityEngine;

/// <summary>
/// Scene changes go through here.
/// </summary>
public class LoadingCtrl : MonoBehaviour {
	public static void ChangeScene(string name){
		Application.LoadLevel(name);
	}
}
