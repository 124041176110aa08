/*
 * Plays a platform's "stepOn" animation once the character comes within 150 units in z, and again
 * on the first trigger entry. Both child colliders are set to obstacle type 15.
 */
using UnityEngine;

public class Foothold : MonoBehaviour {
	private bool idleAnimation;
	private bool isAnimation;

	public Cmain main;

	void Start ()
	{
		idleAnimation = false;
		isAnimation = false;
		transform.FindChild("col").GetComponent<Cobstacle>().mType = 15;
		transform.FindChild("colAni").GetComponent<Cobstacle>().mType = 15;
	}
	
	void Update ()
	{
		if (!idleAnimation)
		{
			// For example, a foothold at z 400 and a character at z 260 give 140, which is below
			// 150, so the animation plays.
			float d = this.transform.position.z - main.myChar.transform.position.z;
			if (d < 150.0f)
			{
				idleAnimation = true;
				transform.animation.Play("stepOn"); 
			}
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (!isAnimation)
		{
			isAnimation = true;
			transform.animation.Play("stepOn"); 
		}
	}
}
