/*
 * A scrolling ranking list on a pumpkin MovieClip overlay. initRank builds the screen, makeList
 * fills dataArray with 100 generated rows, and view_list (10) row clips are recycled over them.
 * Mouse handlers turn drag deltas into curSpeed. On each ENTER_FRAME, calLoca adds curSpeed to
 * totalDis and converts it into a top row and pixel offset, then displayList repositions and
 * refills the clips. After release, _moveText applies friction or springs back past either end;
 * backClick raises mh(0) and clear tears everything down.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class Clist : MovieClipOverlayCameraBehaviour {
 	
 	MovieClip mainMC;
	ArrayList btArr;
	Transform main;
	
	MovieClip mg;
	
	public Rect listRect;
	
	public ArrayList dataArray;
  	
  	public int view_list;
  	MovieClip mParent;
  	public float totalDis;
  	
  	float disY;
  	int topNum;
  	float revisionDis;
  	ArrayList listArray;
  	 
  	int total_list;
  	float totalHeight;
  	
  	float renderH;
  	float topY;
  	float bottomY;
	
	int oldTop;

	float curSpeed;
	int imgTopNum;

	ArrayList imgArray;
	
	public event myHnd mh;
	bool isDown;
	float oldY;
	ArrayList spdArr;
	float dSpeed;
	
	CmyInstButton bBT;

	public void initRank () {
		
		view_list = 10;
  		totalDis = 0;
  		topNum = 0;
  		
		curSpeed = 0;
		isDown = false;
		
		spdArr = new ArrayList ();
  		listArray = new ArrayList ();
  		mainMC = new MovieClip("gameUI/lank.swf:screen");
  		// The art is laid out for an 800 pixel wide screen, so the panel and back button scale by
  		// width, e.g. a 1600 wide screen doubles them.
  		float tScale = Screen.width / 800.0f;
  		MovieClip bPannel = (MovieClip) mainMC.getChildByName("backPannel");
  		bPannel.scaleX = tScale;
  		bPannel.scaleY = tScale;
  		
  		myUtil util = new myUtil();
  		util.setLoca("center" , Vector2.zero , bPannel);
  		
  		MovieClip backBT = (MovieClip) mainMC.getChildByName("backBT");
  		bBT = new CmyInstButton(backBT);
		bBT.mh += new myHnd(backClick);
  		backBT.scaleX = tScale;
  		backBT.scaleY = tScale;
  		
  		MovieClip bgBox = (MovieClip) mainMC.getChildByName ("bgBox");
  		bgBox.x = -10;
  		bgBox.y = -10;
  		bgBox.scaleX = Screen.width/100f;
  		bgBox.scaleY = Screen.height/100f;

  		mg = (MovieClip) bPannel.getChildByName("listMC");
  		
		stage.addChild (mainMC);
		makeList ();
		
		mainMC.addEventListener (CEvent.ENTER_FRAME, _onList);
		mg.addEventListener (MouseEvent.MOUSE_DOWN , mDown);
		mg.addEventListener (MouseEvent.MOUSE_MOVE , mMove);
		mg.addEventListener (MouseEvent.MOUSE_UP , mUp);
		mg.addEventListener (MouseEvent.MOUSE_LEAVE , mUp);
		mg.mouseChildrenEnabled = false;

	}


	public void makeList () {
		imgTopNum = -1;
		
		ArrayList tArr = new ArrayList ();
		for (int i=0;i<100;i++){
			System.Collections.Hashtable tArray = new System.Collections.Hashtable ();
			System.Collections.Hashtable tUser = new System.Collections.Hashtable ();
			tUser.Add ("name" , "user name"+i);
			tUser.Add ("id" , "100000000000001");
			tArray.Add ("user", tUser);
			tArray.Add ("score" , 100 * i);
			tArr.Add (tArray);
		}
  		dataArray = tArr;
  		
  		imgArray = new ArrayList();
  		for (int i=0;i<dataArray.Count;i++){
  			listItem tItem = new listItem();
  			imgArray.Add(tItem);
  		}
  		
  		listRect = new Rect (0 , 0 , 735 , 893);
		

  		initList ();

	}
	
	void _onList(CEvent e){
		
		if (isDown){
			
			// While the user drags beyond either end, speed is halved each frame to resist
			// overscroll.
			if (totalDis < 0 || totalDis > totalHeight - renderH){
				curSpeed *= 0.5f;
			}
			
		} else {
			_moveText ();
			if (curSpeed == 0){
				upDateImage ();
  			}
		}

		
		// Rows are only moved while speed is nonzero, that is, during a drag or a fling.
		if (curSpeed != 0){
			calLoca ();
			displayList ();
  		}
	}
	
	void mDown (CEvent e) {
		if (isDown == false){
			isDown = true;
  			oldY = Input.mousePosition.y;
  			spdArr.Clear ();
  			dSpeed = 0;
  			StopAllCoroutines ();
		}
		
	}
	
	void mMove (CEvent e) {
		if(isDown){
			float dif;
  			dif = oldY - Input.mousePosition.y;
  			oldY = Input.mousePosition.y;
  			
  			spdArr.Add (dif);
  			// Speed is the mean of the last three mouse deltas times -2, e.g. deltas 4, 6 and 8
  			// give -12.
  			if (spdArr.Count > 3){
  				spdArr.RemoveAt (0);
  			}
  			
  			float tSum = 0;
  			foreach (float tNum in spdArr){
  				tSum += tNum;
  			}
  			dSpeed = -2.0f * tSum / spdArr.Count;
  			curSpeed = dSpeed;

		}
	}
	
	void mUp (CEvent e) {
		if (isDown){
			isDown = false;
			// On release, the last delta not yet counted is subtracted from the drag speed to form
			// the fling speed.
			float realSpd = oldY - Input.mousePosition.y;
			curSpeed = dSpeed - realSpd;
		}
	}

	public void initList () {
		topY = listRect.yMin;
		bottomY = listRect.yMax;
		mg.clipRect = listRect;
		total_list = dataArray.Count;
		renderH = bottomY - topY;
		
		MovieClip tMain = (MovieClip) mainMC.getChildByName("backPannel");
		TextField uName = (TextField) tMain.getChildByName("userName");
 		TextField score = (TextField) tMain.getChildByName("score");
 		TextField cnt = (TextField) tMain.getChildByName("cnt");
 		uName.text = "Player Name";
 		cnt.text = "35";
		score.text = "240";
		
		for (int i=0;i<view_list;i++){
			MovieClip tmc = new MovieClip("gameUI/lank.swf:listItem");
			// disY ends up as the last row clip's height and serves as the fixed row pitch.
			disY = tmc.height;

			mg.addChild (tmc);
			listItem tItem = new listItem();
			tItem.mc = tmc;
			tItem.id = i;
			tmc.x = listRect.xMin;
			tmc.y = topY +  i * disY;
			
			listArray.Add(tItem);
			updateList (tItem,i);
		}
		
		// Content height is kept at least the viewport height, so the maximum scroll totalHeight -
		// renderH never goes negative.
		totalHeight = disY * total_list;
		if (totalHeight < renderH){
			totalHeight = renderH;
		}
		upDateImage ();
	}
	
	public void updateList (listItem tMC, int num) {
		tMC.id = num;
  		MovieClip item = tMC.mc;
  		// Indices outside 0..total_list-1 hide the clip, which happens when the list is scrolled
  		// past either end.
  		if (num<0 || num>total_list-1){
  			item.visible = false;
  			return;
  		} else {
  			item.visible = true;
  		}
  		
  		MovieClip bg = (MovieClip) item.getChildByName ("bg");
  		// Even rows use bg frame 2 and odd rows frame 1 for alternating stripes, and cnt shows the
  		// 1-based rank.
  		if (num % 2 == 0){
 			bg.gotoAndStop (2);
  		} else {
 			bg.gotoAndStop (1);
  		}
  		TextField uName = (TextField) item.getChildByName ("userName");
  		TextField score = (TextField) item.getChildByName ("score");
  		MovieClip pic = (MovieClip) item.getChildByName ("pic");
  		TextField cnt = (TextField) item.getChildByName ("cnt");
  		
  		System.Collections.Hashtable tData = (System.Collections.Hashtable) dataArray[num];
  		System.Collections.Hashtable tUser = (System.Collections.Hashtable) tData ["user"];
  		uName.text = tUser ["name"] as string;
  		score.text = tData ["score"].ToString ();
  		cnt.text = (num + 1).ToString();
	}
	
	void upDateImage () {
	}
	
	public void calLoca () {
		totalDis += curSpeed;
		
		// Splits the scroll distance into the first visible row and a pixel offset, e.g. totalDis
		// 130 with disY 50 gives topNum 2 and revisionDis 30. Flooring also handles negatives: -20
		// gives topNum -1 and offset 30.
		float rate = totalDis/disY;
		topNum = Mathf.FloorToInt (rate);
		revisionDis = Mathf.FloorToInt(disY * (rate - topNum));

	}
	
	public void displayList (){
		float topY = this.topY - revisionDis;
		// The clip slots form a ring indexed by row number mod view_list. C# remainder keeps the
		// sign, so a negative topNum yields the negative tOrder handled below.
		int tOrder = topNum % view_list;
		bool isChangeImg = false;
		for (int i=0;i<view_list;i++){
			// A negative slot index is taken from the end of listArray, and that clip is placed
			// one full page lower without refilling its content.
			if (tOrder < 0){
				int order = listArray.Count + tOrder;
				listItem tMC = (listItem) listArray[order];
				MovieClip tm = tMC.mc;
				tm.y = topY + disY * (i+view_list);
			} else {
				listItem tMC = (listItem) listArray[tOrder];
  				// A clip's content is rewritten only when the row it should show has changed.
  				if (tMC.id != topNum + i){
  					isChangeImg = true;
  					updateList (tMC , topNum + i);
  				}
  				MovieClip tm = tMC.mc;
  				tm.y = topY +  i * disY;
			}
			if (tOrder == view_list - 1){
				tOrder = 0;
			} else {
				tOrder ++;
			}
		}	
		oldTop = topNum;
	}
	
	public void _moveText () {
		if (curSpeed == 0){
			return;
		}
		
		// Past the top, speed becomes half the overshoot back toward zero; past the bottom,
		// likewise relative to the maximum scroll, e.g. 40 past gives -20. Otherwise friction is
		// 0.9 per frame, and speed below 0.5 in magnitude stops.
		if (totalDis < 0){
			curSpeed = -1 * totalDis * 0.5f;
		} else if (totalDis > totalHeight - renderH){
			float tDis = totalDis - (totalHeight - renderH);
			curSpeed = -1 * tDis * 0.5f;
			
		}
		else {
			curSpeed *= 0.9f;
		}
		
		if (Mathf.Abs (curSpeed) < 0.5f){
			curSpeed = 0;
		}
	}

	public void backClick (int id) {
		mh (0);
		clear ();
	}
	
	/// <summary>
	/// Undoes initRank by dropping the button handler, every listener added there, the buffers and
	/// the overlay, so initRank must run again before reuse.
	/// </summary>
	public void clear () {
		StopAllCoroutines ();
		
		bBT.clear ();
		bBT.mh -= new myHnd(backClick);
		mainMC.removeEventListener (CEvent.ENTER_FRAME, _onList);
		mg.removeEventListener (MouseEvent.MOUSE_DOWN , mDown);
		mg.removeEventListener (MouseEvent.MOUSE_MOVE , mMove);
		mg.removeEventListener (MouseEvent.MOUSE_UP , mUp);
		mg.removeEventListener (MouseEvent.MOUSE_LEAVE , mUp);
		
		listArray.Clear ();
		imgArray.Clear ();
		spdArr.Clear ();
		stage.removeChild (mainMC);
	}
}

public class listItem {
	public MovieClip mc;
	public int id;
	public string userID;
	public Texture2D imgData = new Texture2D (2,2);
}
