/*
 * Freezes the target's animation clips at evenly spaced poses: each left-mouse release calls
 * StepNext to advance one of seven steps, then moves on to the next clip, wrapping to the first,
 * and Update reapplies that time every frame.
 */
using System.Collections;
using UnityEngine;

public class AnimStepper : MonoBehaviour {
	
	public GameObject target;

	int cranim = 0;
	int numsteps = 7;
	int crstep = -1;
	string crname = string.Empty;
	float crtime = 0f;
	
	Animation anim;
	ArrayList clips = new ArrayList();
	
	void  Start (){
		if (target) {
			anim = target.GetComponent("Animation") as Animation;
			foreach(AnimationState i in anim){
				clips.Add(i.name);
				Debug.Log(i.name);
			}
		}
	}

	void  StepNext (){
		
		crstep++;
		if(crstep == numsteps) {
			anim[crname].weight = 0;
			anim[crname].enabled = false;
			crstep = 0;
			cranim++;
			if(cranim >= anim.GetClipCount()){
				cranim = 0;
			}
		}
		crname = (string)clips[cranim];
		// Step k of seven maps to k/6, so step 3 gives 0.5 and step 6 the clip end.
		crtime = Mathf.Clamp01((1.0f/(numsteps-1))* crstep);
		anim[crname].weight = 1;
		anim[crname].enabled = true;
		anim.Sample();
				Debug.Log(anim[crname].time);
	}
	
	void  Update (){

		if (target && anim){
			
		if(anim.GetClipCount() > 0)
			{
				if (Input.GetKeyUp(KeyCode.Mouse0)){
					StepNext();
				}
			}
		}
		if (target && anim){
			if(anim.GetClipCount() > 0 && crname != string.Empty){
				anim[crname].normalizedTime = crtime;
				anim.Sample();
			}
		}
	}
}
