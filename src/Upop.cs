/*
 * Shows a confirmation popup over the screen: a background stretched to the screen and a box
 * centered and scaled uniformly, with close, ok and no buttons. Close and no both use id -1 and
 * just remove the popup. Ok also opens the store at tab 2 when GlobalData.isBuyCoin is set,
 * otherwise at tab 1, then clears the flag. Unlike Uinfo, it never calls closePop.
 */
using UnityEngine;
using System.Collections;

using pumpkin.display;

public class Upop
{
	
	ArrayList btArray;
	
	public MovieClip mainMC;

	titleOverlayCamera mparent;
	
	Stage baseMC;
	Vector2 scale;
	
	public bool isOpen;
	public Upop(Stage _baseMC,titleOverlayCamera _parent,Vector2 _scale)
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
                mainMC = new MovieClip("mySWF/common_china.swf:m_popup");
			} 
			else {
				mainMC = new MovieClip("mySWF/common.swf:m_popup");
			}
			MovieClip tbgMC = mainMC.getChildByName<MovieClip>("bg");
			// The background scales by 12 and 22 times the screen size over a 640 x 1136 design
			// and is shifted up and left by 10 scaled units.
			tbgMC.scaleX = 12f*Screen.width/640f;
			tbgMC.scaleY = 22f*Screen.height/1136f;
			tbgMC.x = 10*scale.x*-1;
			tbgMC.y = 10*scale.y*-1;
		
			MovieClip tPopMC = mainMC.getChildByName<MovieClip>("popbox");
			float scaleTmp = Mathf.Min (scale.x,scale.y);
			tPopMC.scaleX = tPopMC.scaleY = scaleTmp;
			tPopMC.x = Screen.width/2f;
			tPopMC.y = Screen.height/2f;
			
			baseMC.addChild (mainMC);
			btArray = new ArrayList ();
			makeBT (tPopMC, "closeBT",-1);
			makeBT (tPopMC, "ok",1);
			makeBT (tPopMC, "no",-1);
			
			isOpen = true;
		}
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
		if (id == -1)
		{
			isOpen = false;
			clear();
			baseMC.removeChild (mainMC);
		}
		else if (id == 1)
		{
			isOpen = false;
			clear();
			baseMC.removeChild (mainMC);
			
			if(GlobalData.isBuyCoin)
				mparent.openStore(2);
			else
				mparent.openStore(1);
			// The flag is reset so that a later popup opened for another reason goes to tab 1.
			GlobalData.isBuyCoin = false;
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
