/*
 * Loops the center animation until the player is within 28 units. It then picks 0 or 1 at random
 * (the integer upper bound is exclusive), plays the left or right animation once and shows the
 * matching door. isOpen makes this happen only once.
 */
using UnityEngine;

public class Ctv : MonoBehaviour {
	public Transform myObj;
	public Cmain main;
	public Transform leftDoor;
	public Transform rightDoor;
	
	private bool isOpen;
	
	
	// Use this for initialization
	void Start () {
		isOpen = false;
		myObj.animation.wrapMode = WrapMode.Loop;
		myObj.animation.Play("center");
	}	
	
	// Update is called once per frame
	void Update () {
		if(!isOpen){
			float zz = this.transform.position.z - main.myChar.transform.position.z;
			if(zz < 28f){			
				isOpen = true;
				int randV = Random.Range(0,2);
				
				myObj.animation.wrapMode = WrapMode.Once;
				if(randV == 0){
					myObj.animation.Play("left");
					leftDoor.gameObject.SetActive(true);
				}else{
					myObj.animation.Play("right");
					rightDoor.gameObject.SetActive(true);
				}
			}
		}
	}
}
