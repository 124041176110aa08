/*
 * Forwards removeColl to the Cobstacle on its parent object.
 */
using UnityEngine;

public class Cchild : MonoBehaviour {
	public void removeColl() {
		Transform tObj = transform.parent;
		Cobstacle tScript = (Cobstacle)tObj.GetComponent ("Cobstacle");
		tScript.removeColl ();
	}
}
