/*
 * Draws a button that loads the scene named Menu when pressed.
 */
using UnityEngine;

public class Back : MonoBehaviour {

    void OnGUI() {
        if (GUI.Button(new Rect(10, 10, 130, 35), "Back to Menu")) {
            Application.LoadLevel("Menu");
        }
    }
}
