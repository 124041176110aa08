using UnityEngine;

public class CglobalSound : MonoBehaviour {
	
	public AudioClip snd_button;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void playButton() {
		if (GlobalFunction.Instance.isEffect == true){
			audio.PlayOneShot (snd_button);
		}
	}
}
