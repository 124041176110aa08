/*
 * Spins the object 200 degrees per second about y. Once setBling runs, it toggles myObject's
 * visibility every 0.1 s, starting one second before the given time, until stopInvoke.
 */
using UnityEngine;

public class CheadItem : MonoBehaviour {
  	
	public Transform myObject;
	
	bool visible;
	
	public int type;
	
	void Start () {
		visible = true;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0 , 200*Time.deltaTime , 0);
	}
	
	public void setBling (float time) {
		InvokeRepeating ("bling2" , time-1 , 0.1f);
	}
	
	public void stopInvoke () {
		CancelInvoke ();
	}
	
	void bling2 () {
		if (visible){
			myObject.gameObject.SetActive(false);
			visible = false;
		} else {
			myObject.gameObject.SetActive (true);
			visible = true;
		}
	}
}
