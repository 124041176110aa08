/*
 * Loads titleScene at once on start; Escape quits the application.
 */
using UnityEngine;

public class Ctest : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Application.LoadLevel("titleScene");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
   		{
      		//Idle Terminate
      		Application.Quit();
   		}
	}
}
