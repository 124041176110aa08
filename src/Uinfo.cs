/*
 * Shows the player statistics popup. initPage builds and centers the info clip, fills four text
 * fields with highScore, highDis, totalDis and totalPlay from JsonData, and wires one close
 * button. isOpen stops a second initPage from stacking another copy. Closing resets it, detaches
 * the button and notifies the parent camera.
 */
using UnityEngine;
using System.Collections;

using pumpkin.display;
using pumpkin.text;

public class Uinfo
{
	ArrayList btArray;
	
	public MovieClip mainMC;
	
	titleOverlayCamera mparent;
	
	Stage baseMC;
	Vector2 scale;
	
	public bool isOpen;
	public Uinfo(Stage _baseMC,titleOverlayCamera _parent,Vector2 _scale)
	{
		baseMC = _baseMC;
		mparent = _parent;
		scale = _scale;
	}
	
	// Use this for initialization
	public void initPage () {
		
		if(!isOpen)
		{
			if (JsonData.Instance.loginMode == LoginMode.China) {
                mainMC = new MovieClip("mySWF/common_china.swf:m_info");
			} else {
				mainMC = new MovieClip("mySWF/common.swf:m_info");
			}
			float scaleTmp = Mathf.Min (scale.x,scale.y);
			mainMC.scaleX = mainMC.scaleY = scaleTmp;
			mainMC.x = Mathf.Abs((Screen.width-640*scaleTmp)/2);
			// Vertical centering uses the clip's own height times scale.y, while horizontal
			// placement uses a fixed 640-unit design width.
			mainMC.y = (Screen.height - mainMC.height*scale.y)/2;
			baseMC.addChild (mainMC);
			
			
			btArray = new ArrayList ();
			makeBT (mainMC, "closeBT",-1);
			
			isOpen = true;
			
			TextField t0 = mainMC.getChildByName<TextField>("t0");
			TextField t1 = mainMC.getChildByName<TextField>("t1");
			TextField t2 = mainMC.getChildByName<TextField>("t2");
			TextField t3 = mainMC.getChildByName<TextField>("t3");
			
			t0.text = JsonData.Instance.highScore+"";
			t1.text = JsonData.Instance.highDis+"";
			t2.text = JsonData.Instance.totalDis+"";
			t3.text = JsonData.Instance.totalPlay+"";
		}
	}
	public void setVisible(bool res)
	{
		mainMC.visible = res;
	}
	
	void makeBT(MovieClip _parent,string _name,int _id)
	{
		MovieClip tMC = _parent.getChildByName<MovieClip>(_name);
		CmyInstButton inst = new CmyInstButton(tMC);
		inst.id = _id;
		inst.mh += btClick;
		btArray.Add (inst);
	}
	public void btClick(int id)
	{
		if (id == -1) {
			// isOpen is reset first so that the next initPage rebuilds the clip.
			isOpen = false;
			clear();
			baseMC.removeChild (mainMC);
			mparent.closePop ();
		}
	}
	
	
	public void clear()
	{
		foreach (CmyInstButton inst in btArray) {
			inst.clear();
			inst.mh -= btClick;
		}
		btArray.Clear ();
	}
}
