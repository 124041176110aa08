/*
 * Marks an obstacle; removeColl destroys the colliders on each listed child and on the object
 * itself, so the obstacle stops registering hits.
 */
using UnityEngine;

public class Cobstacle : MonoBehaviour {
	public Transform mainCam;
	public int mType;
	public int property;//이벤트타입
	public Transform[] myChild;
	
	
	// Use this for initialization
	void Start () {
			
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public void removeColl(){
		foreach(Transform te in myChild){
			Destroy(te.collider);
		}
		Destroy(this.transform.collider);
	}
}
