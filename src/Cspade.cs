/*
 * Drops a trap from above when the player approaches: it waits hidden at height 19, and once the
 * player is within 20 + speedLevel*5 units (30 at speedLevel 2) it shows the object and plays a
 * sound. It then falls 2 units per frame; from 19 it reaches -1 on the tenth frame. At that point
 * it snaps to y 0.039 at its start x,z, enables coll and plays a second sound. Step 2 is the
 * resting state.
 */
using UnityEngine;

public class Cspade : MonoBehaviour {
	public Transform myObj;
	public Cmain main;
	public Transform coll;
	
	private Vector3 tPos;
	private bool isOpen;
	private int step;
	
	
	// Use this for initialization
	void Start () {
		isOpen = false;
		Vector3 tempPos = myObj.transform.position;
		tempPos.y = 19f;
		myObj.transform.position = tempPos;
		myObj.gameObject.SetActive(false);
		
		tempPos.y = 0.039f;
		tPos = tempPos;
		
		step = 0;
	}	
	
	// Update is called once per frame
	void Update () {
		if(step == 0){
			float zz = this.transform.position.z - main.myChar.transform.position.z;
			if(zz < 20f+main.speedLevel*5){			
				main.playEffect(main.eatSounds[0]);
				step = 1;
				myObj.gameObject.SetActive(true);
			}
		}else if(step == 1){
			Vector3 tempPos = myObj.transform.position;
			tempPos.y -= 2;
			if(tempPos.y < 0.1f){
				tempPos = tPos;
				step = 2;
				coll.gameObject.SetActive(true);
				main.playEffect(main.eatSounds[1]);
			}
			myObj.transform.position = tempPos;
		}else if(step == 2){
			
		}
	}
}
