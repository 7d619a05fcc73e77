using UnityEngine;
using System.Collections.Generic;

public class ColorChanger : MonoBehaviour {
	public Material[] paintMat;
	public bool randomcolor = true;
	public Color wantedColor = Color.red;
	// Renderers painted before: they now hold their own copy, which matches no listed material.
	HashSet<MeshRenderer> painted = new HashSet<MeshRenderer>();
	
	public void Change(){
		if(randomcolor){
			// Only RGB is replaced; alpha keeps its set value.
			wantedColor.r = Random.Range(0f,1f);
			wantedColor.g = Random.Range(0f,1f);
			wantedColor.b = Random.Range(0f,1f);
		}
		
		var myR = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer myrender in myR){
			for(int i = 0; i< paintMat.Length; i++){
				// Only renderers whose shared material is listed, or was when first painted, get painted;
				// .material gives each its own copy, so the asset stays unchanged.
				if(paintMat[i]!=null && (myrender.sharedMaterial == paintMat[i] || painted.Contains(myrender))){
					myrender.material.color = wantedColor;
					painted.Add(myrender);
				}
			}
		}
		
	}
	
	void Start () {
		Change();
	}
	
	// Update is called once per frame
	void Update () {
	}	
}
