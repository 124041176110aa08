/*
 * Flashes the renderer's material. setBling resets the colour to white, waits the given seconds,
 * then toggles between (1,1,1) and (3,3,3) every 0.2 s until reSet cancels both the timer and the
 * repeat.
 */
using UnityEngine;
using System.Collections;

public class Cgabal : MonoBehaviour {
	public Cgabal () {
		
	}
	
	public void reSet () {
		CancelInvoke("RepeatingFunction");
		StopCoroutine ("startBling");
	}
	
	public void setBling (float time) {
		reSet ();
		
		Material myMaterial = renderer.material;
		myMaterial.color = new Color (1 , 1 , 1 , 1);
		
		StartCoroutine("startBling" , time);
	}
	
	IEnumerator startBling (float wTime) {
		yield return new WaitForSeconds (wTime);
		InvokeRepeating("RepeatingFunction", 0f, 0.2f);
		StopCoroutine ("startBling");
	}

	
	void RepeatingFunction () {
		Material myMaterial = renderer.material;
		if (myMaterial.color.r == 1){
			myMaterial.color = new Color(3 , 3 , 3 , 1);
		} else {
			myMaterial.color =  new Color (1 , 1 , 1 , 1);
		}
	}

}
