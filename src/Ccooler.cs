/*
 * Opens a cooler once: when the main character comes within 24 units in z, it plays the open clip
 * and shows the door, and isOpen keeps this from repeating.
 */
using UnityEngine;

public class Ccooler : MonoBehaviour {

	public Transform myObj;
	public Cmain main;
	public Transform door;
	bool isOpen;

	// Use this for initialization
	void Start () {
		isOpen = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isOpen) {
			// Waits until main and its character exist before measuring.
			if (!main) {
				return;
			}

			if(!main.myChar) {
				return;
			}

			float tmpDistance = transform.position.z - main.myChar.transform.position.z;

			// A negative distance also passes, so a runner already beyond the cooler opens it.
			if (tmpDistance < 24) {
				isOpen = true;
				myObj.animation.Play ("open");
				door.gameObject.SetActive(true);
			}
		}
	}
}
