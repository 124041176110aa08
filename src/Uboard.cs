/*
 * Builds the board popup on the stage. initPage loads the board clip, scales it uniformly, centers
 * it horizontally, wires a close button and two tab buttons, then opens the requested tab. tapNum
 * records which tab is live: Uchar for 0 and Uweapone for 1. Switching tabs clears the old one.
 * Closing tears down the buttons and the active tab, then tells the parent camera.
 */
using UnityEngine;
using System.Collections;

using pumpkin.display;

public class Uboard
{

	ArrayList btArray;

	public MovieClip mainMC;
	
	public titleOverlayCamera mparent;
	
	int tapNum;
	Stage baseMC;
	Vector2 scale;
	
	public Uchar mchar;
	public Uweapone mweapone;
	public Uboard(Stage _baseMC,titleOverlayCamera _parent,Vector2 _scale)
	{
		this.baseMC = _baseMC;
		this.mparent = _parent;
		this.scale = _scale;
		// -1 means no tab has been opened yet.
		tapNum = -1;
	}
	// Use this for initialization
	public void initPage (int num) {
		Debug.Log ("Uboard initPage : " + num);
		if (JsonData.Instance.loginMode == LoginMode.China) {
            mainMC = new MovieClip("mySWF/common_china.swf:m_board");
		} else {
			mainMC = new MovieClip("mySWF/common.swf:m_board");
		}
		float scaleTmp = Mathf.Min (scale.x,scale.y);
		mainMC.scaleX = mainMC.scaleY = scaleTmp;
		// Centers a 640-unit-wide design, e.g. a width of 1080 with scale 1.5 gives x = (1080 -
		// 960) / 2 = 60.
		mainMC.x = Mathf.Abs((Screen.width-640*scaleTmp)/2);
		mainMC.y = 85*scale.y;
		baseMC.addChild (mainMC);
		
		btArray = new ArrayList ();
		makeBT (mainMC, "closeBT",-1);
		makeBT (mainMC, "bt_0",0);
		makeBT (mainMC, "bt_1",1);
		makeTap (num);
	}
	void makeTap(int num)
	{
		if(TitleNGUIManager._instance!=null)
		{
			TitleNGUIManager._instance.coconut.SetActive(false);
		}
		if (num == 0) {
			mchar = new Uchar (this);
			mchar.initTap ();
		} else if (num == 1) {
			mweapone = new Uweapone (this);
			mweapone.initTap ();
		}
		tapNum = num;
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
		if (GlobalData.isOnUnlockbuydialog)
			return;

		if (id == 0) {
			// Clicking the tab already shown does nothing. Otherwise the other tab is cleared
			// before the new one is built.
			if(tapNum==id)
				return;
			mweapone.clear();
			makeTap(0);
		} else if (id == 1) {
			if(tapNum==id)
				return;
			mchar.clear();
			makeTap(1);
		} else if (id == -1) {
			close();
		}
	}
	
	public void close()
	{
		clear ();
		if (tapNum == 0) {
			mchar.clear();
		} else if (tapNum == 1) {
			mweapone.clear();
		}
		baseMC.removeChild (mainMC);
		mparent.closePop ();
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
