/*
 * Title menu buttons: more games calls Purchase.moreGames, about asks the title overlay camera to
 * open the About panel, and more shows or hides the panel that holds them.
 */
using UnityEngine;

public class moreaboutManager : MonoBehaviour
{
    public Transform morebutaboutbut;

    public Transform moregameButton;
	public Transform aboutButton;
	public Transform more;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(moregameButton.gameObject).onClick = MoreGame;
        UIEventListener.Get(aboutButton.gameObject).onClick = About;
		UIEventListener.Get(more.gameObject).onClick = SetBut;
	}

    void MoreGame(GameObject obj)
    {
        Purchase.moreGames();
    }

    void About(GameObject obj)
    {
        Manager._instance._titleOverlayCamera.onMainAbout();
    }
	void SetBut(GameObject obj)
	{
		// Flips the panel's own active state.
		if(morebutaboutbut.gameObject.activeSelf)
		{
			morebutaboutbut.gameObject.SetActive(false);
		}
		else
		{
			morebutaboutbut.gameObject.SetActive(true);
		}
	}
}
