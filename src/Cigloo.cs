using UnityEngine;

public class Cigloo : MonoBehaviour {
  	Camera myCam;
  	
	void Start () {
  		myCam = Camera.mainCamera;
  		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.z + 290 < myCam.transform.position.z){
			Destroy (transform.gameObject);
		}
	}
}
