/*
 * Builds a loading overlay from one of two SWF screens, chosen by JsonData's login mode. The
 * background is scaled from a 640x1140 layout, and the loading clip sits at the horizontal centre,
 * 87% of the way down. The clip starts hidden; for non-splash use, MoveLoadingBar shows it once
 * loadingMC exists. clear removes the overlay from the stage.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;

public class Cloading : MovieClipOverlayCameraBehaviour {
	
    public MovieClip overlay;
	float scaleValue;
	
	MovieClip loadingMC;
	public Cloading () {
	
	}
	
	public void makeLoading (bool isSplash) {
		if (JsonData.Instance.loginMode == LoginMode.China){ //login mode
			overlay = new MovieClip("mySWF/loadingBar_china.swf:screen");
			// Add to stage
			stage.addChild(overlay);
		} else {
			overlay = new MovieClip("gameUI/loadingBar.swf:screen");
			// Add to stage
			stage.addChild(overlay);
		}
		
		MovieClip bg = (MovieClip) overlay.getChildByName("bg");
		bg.scaleX = Screen.width / 640.0f;
		bg.scaleY = Screen.height / 1140.0f;
		
		// In portrait the bar scale is width/800*1.2, e.g. 640 wide gives 0.96; in landscape it
		// stays 1.
		scaleValue = Screen.width / 800.0f * 1.2f;
		if (Screen.width>Screen.height){
			scaleValue = 1;
		}
		
		loadingMC = (MovieClip) overlay.getChildByName("loadingMC");
		MovieClip bar = (MovieClip) loadingMC.getChildByName("bar");
		MovieClip box = (MovieClip) loadingMC.getChildByName ("box");
		Rect tRect = new Rect (0 , 0 , 280 , 39);
		// Clipping to 280x39 limits how much of the bar art is drawn.
		bar.clipRect = tRect;
		loadingMC.scaleX = scaleValue;
		loadingMC.scaleY = scaleValue;
		loadingMC.x = Screen.width/2;
		loadingMC.y = Screen.height*0.87f;
		
		
		loadingMC.visible = false;
		
		if (isSplash == false){
			StartCoroutine("MoveLoadingBar" , true);
		}
	}
	
	public IEnumerator MoveLoadingBar (bool visible) {
		while (loadingMC == null){
			yield return null;
		}
		loadingMC.visible = visible;
	}
	
	void _onEnterFrame (CEvent evt){
	}
	
	public void clear () {
		stage.removeChild (overlay);
	}
}
