/*
 * blingbling pulses obj's colour, with red 0.5 above the other channels, stepping by 0.05 and
 * reversing direction at 0.8 and 1.4.
 */
using UnityEngine;

public class Cgold : MonoBehaviour {
	
	public Transform obj;
	bool isUp;
	float colorChangeTimer;
	float colorValue = 1;
	float colorChangeTime = 0.5f;
	
	void Update () {
		
	}
	
	void blingbling () {
		obj.renderer.material.color = new Color(colorValue+0.5f,colorValue,colorValue);
		if(isUp){
			colorValue += 0.05f;
		}else{
			colorValue -= 0.05f;
		}
		if(colorValue<=0.8f){
			isUp = true;
		}else if(colorValue>=1.4f){
			isUp= false;
		}
	}

}
