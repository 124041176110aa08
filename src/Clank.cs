using UnityEngine;

public class Clank : MonoBehaviour {
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
