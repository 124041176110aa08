/*
 * Keeps a gauge bar facing the main camera every frame and sets the bar's fill by scaling its box
 * along x.
 */
using UnityEngine;

public class CeBar : MonoBehaviour {

	public Transform mainCam;
	public Transform box;

	// Use this for initialization
	void Start () {
		mainCam = UnityEngine.Camera.mainCamera.transform;
	}

	public void setGauge(float num) {
		Vector3 vec = box.localScale;
		// The value becomes the local x scale itself, so 0.5 gives an x scale of 0.5.
		vec.x = num;
		box.localScale = vec;
	}
	
	// Update is called once per frame
	void Update () {
		// Looking at a point behind along the camera's back vector turns the bar to face the
		// camera, using the camera's up so it does not roll.
		transform.LookAt(transform.position+mainCam.rotation*Vector3.back, mainCam.rotation*Vector3.up);
	}
}
