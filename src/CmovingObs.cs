/*
 * Holds a hazard still until the player is within 50 units, then moves it at mSpeed (20 per
 * second) against its own forward direction, and destroys it once it is 20 units behind the
 * player.
 */
using UnityEngine;

public class CmovingObs : MonoBehaviour {
	public Cmain main;
	public bool isOn;
	public float mSpeed;
	
	// Use this for initialization
	void Start () {
		isOn = false;
		mSpeed = 20f;
	}	
	
	// Update is called once per frame
	void Update () {
		float zz = transform.position.z - main.myChar.transform.position.z;
		
		if(isOn){
			Vector3 tPos = transform.position;
			tPos += mSpeed*Time.deltaTime*transform.forward*-1;
			transform.position = tPos;
			
			if(zz < -20){
				Destroy(this.gameObject);
			}
		}else{
			if(zz < 50f){
				isOn = true;				
			}
		}
	}
}
