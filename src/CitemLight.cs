/*
 * Spins the object about z at 100 degrees per second.
 */
using UnityEngine;

public class CitemLight : MonoBehaviour {

	void Update () {
		transform.Rotate (0 , 0 , 100 * Time.deltaTime);
	}
}
