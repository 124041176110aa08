/*
 * Keeps a Cmain reference; Start and Update do nothing.
 */
using UnityEngine;

public class Fan : MonoBehaviour {
	public Cmain main;
	
	void Start () {
		
	}
	
	
	
	void Update () {
	}
}
