/*
 * Homes a thrown weapon onto a target. Its collider is removed at start and its x is locked to the
 * starting x. Each physics step it moves 20% of the way toward a point 5 ahead of and 1.5 above
 * the target, so from 10 units away it moves 2. Once it passes the target's z, it damages the
 * Cenemy and calls makePang if the x gap is under 3, then destroys itself whether it hit or not.
 */
using UnityEngine;

public class Cweapon : MonoBehaviour {
	public Transform targetObj;
	public Vector3 tarPos;
	public Transform effect;
	public Cmain main;
	public float stX;
	public float damage;
	public Transform myObj;
	
	// Use this for initialization
	void Start () {
		Destroy(transform.collider);
		stX = transform.position.x;
	}	
	
	// Update is called once per frame
	void FixedUpdate () {
		if(targetObj){
			Vector3 tarPos = targetObj.transform.position;
			Vector3 thisPos = transform.position;
			tarPos.x = stX;
			tarPos.z += 5;
			tarPos.y += 1.5f;
			
			Vector3 distance = tarPos - thisPos;
			float distance_ = Vector3.Distance(tarPos,thisPos);
			distance.Normalize();
			distance *= distance_ * 0.2f;
			
			thisPos += distance;
			transform.position = thisPos;
			transform.Rotate(1000*Time.deltaTime,0,0);
			
			if(thisPos.z > targetObj.transform.position.z){
				float xGap = Mathf.Abs(thisPos.x - targetObj.transform.position.x);
				if(xGap < 3){
					Cenemy ce = (Cenemy)targetObj.GetComponent("Cenemy");
					ce.damage(damage);
					main.makePang(targetObj);
				}
				Destroy(this.gameObject);
			}
		}
	}
}
