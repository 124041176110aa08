/*
 * Links the logo overlay to Clogo: makeLogo calls main.openLoader at once. Once its clip passes
 * frame 130, the frame handler stops it, removes the overlay and calls openLoader.
 */
using pumpkin.events;
using pumpkin.display;

public class ClogoOverlay : MovieClipOverlayCameraBehaviour
{
	public MovieClip overlay;
	public Clogo main = null;
	
	public void makeLogo() {
		main.openLoader();
	}

	void _onEnterFrame(CEvent evt) {
		MovieClip target = (MovieClip) evt.currentTarget;
		int currentFrame = target.currentFrame;
		
		if(currentFrame > 130) {
			target.stop();
			target.removeEventListener(CEvent.ENTER_FRAME, _onEnterFrame);
			stage.removeChild(overlay);
			main.openLoader();
		}
	}
}
