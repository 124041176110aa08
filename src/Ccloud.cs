/*
 * Drifts a cloud along +x, wrapping it from beyond 50 back to -50, and can load a numbered cloud
 * material from Resources.
 */
using UnityEngine;

public class Ccloud : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tPos = transform.position;
		// Time.deltaTime already follows the time scale, and multiplying by timeScale again makes
		// clouds slow further in slow motion and stop at zero.
		tPos.x += 5 * Time.timeScale * Time.deltaTime;
		transform.position = tPos;
		if (tPos.x > 50) {
			tPos.x = -50;
			transform.position = tPos;
		}
	}

	public void setMyMat(int num) {
		renderer.material = (Material)Resources.Load ("cloud/cloud_" + num);
	}
}
