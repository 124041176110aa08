/*
 * A pickup trigger: touching "man" passes id to main.eatItem and destroys the item unless super
 * mode is on, and touching a live "enemy" also destroys it.
 */
using UnityEngine;

public class Citem : MonoBehaviour {


	public int id;
	public Transform effect;
	public Cmain main;
	void Start () {
	}
	
	void OnTriggerStay (Collider col) {
		GameObject tObject = col.gameObject;
		int tLayer = tObject.layer;
		// While the item overlaps layer 8 or the default layer, it rises 0.2 per physics step; on
		// a "slideOtc" it instead shrinks to radius 0.4 and is set to height 0.8.
		if (tLayer == 8 || tLayer == 0){
			Vector3 tPos = transform.position;		
			if (tObject.tag.Equals("slideOtc")){
   				SphereCollider myCollider = transform.GetComponent<SphereCollider>();
  				myCollider.radius = 0.4f;
				tPos.y = 0.8f;
			} else {
				tPos.y += 0.2f;
			}
			transform.position = tPos;
		}
	}
	
	void OnTriggerEnter (Collider col) {
		string tTag = col.gameObject.tag;
		
		if (tTag.Equals("man")){
			if (main.superMode == true){
				return;
			}
			
			// id 4 sets superTime to 5.5 before eatItem runs.
			if (id == 4){
				main.superTime = 5.5f;
			}
			
			main.eatItem(id);
			
			Destroy (gameObject);
			
		} else if (tTag.Equals("enemy")){
			GameObject tObject = col.gameObject;
			Cenemy tScript = (Cenemy) tObject.GetComponent("Cenemy");
			if (tScript.live == true){
				Destroy (gameObject);
			}
		}
	  	
	  	
	}
}
