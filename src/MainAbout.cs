/*
 * Both the OK and X buttons of the About panel close it through the title UI manager's close
 * handler.
 */
using UnityEngine;

public class MainAbout : MonoBehaviour {
	public Transform But_OK;
	public Transform But_X;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(But_OK.gameObject).onClick = Close;
		UIEventListener.Get(But_X.gameObject).onClick     = Close;
	}


	void Close(GameObject obj)
    {
        TitleNGUIManager._instance.closeBtnPressed();
    }
}
