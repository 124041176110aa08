/*
 * Builds a character-store overlay from a SWF screen clip, scales and places its child clips, and
 * wraps the clickable ones in CmyInstButton objects whose callbacks hide the overlay, forward
 * navigation to the owning CcharStore, or try a purchase. Start has to run before any handler
 * fires, since it creates btArray, the currency text fields and the popup. Each wrapper put in
 * btArray is released together by clear before the scene is left. displayNotice reads JsonData's
 * owned-character list to choose between the owned marker and the buy button, and hides the arrow
 * at either end of character indices 0 to 4. The file also defines CmyButton and CobsBT, the click
 * and drag wrappers that the map editor uses.
 */
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

public class charOverlayCamera : MovieClipOverlayCameraBehaviour
{
	public CcharStore main;
	public MovieClip overlay;
	private MovieClip have;
	private MovieClip buyBT;
	private MovieClip notice;
	private ArrayList btArray;
	private TextField bananaTxt;
	private TextField moonTxt;
	private MovieClip leftBT;
	private MovieClip rightBT;
	private MovieClip popUp;
	private void Start ()
	{
		btArray = new ArrayList();
		overlay = new MovieClip ("gameUI/charStore.swf:screen");
		this.stage.addChild (this.overlay);
		MovieClip storeBT =overlay.getChildByName<MovieClip> ("storeBT");
		MovieClip lankBT =overlay.getChildByName<MovieClip> ("lankBT");
		have = overlay.getChildByName<MovieClip> ("have");
		buyBT = overlay.getChildByName<MovieClip> ("buyBT");
		notice = overlay.getChildByName<MovieClip> ("notice");
		MovieClip bananaBT = overlay.getChildByName<MovieClip> ("bananaBT");
		MovieClip moonBT = overlay.getChildByName<MovieClip> ("moonBT");
		MovieClip backBT =overlay.getChildByName<MovieClip> ("backBT");
		leftBT = overlay.getChildByName<MovieClip> ("leftBT");
		rightBT = overlay.getChildByName<MovieClip> ("rightBT");

		// Scale factors against an 800x1200 reference layout, so a 400-pixel-wide screen gives
		// 0.5. Only the width factor scales clips, which keeps their aspect ratio; the height
		// factor is used only for vertical offsets.
		float scalWidth = UnityEngine.Screen.width / 800f;
		float scalHeight = UnityEngine.Screen.height / 1200f;
		
		// Every direct child is cast to MovieClip, so the screen clip is expected to hold only
		// MovieClips.
		for (int i = 0; i < this.overlay.numChildren; i++) {
			MovieClip item = (MovieClip)overlay.getChildAt (i);
			item.scaleX = item.scaleY = scalWidth;
		}
		// Stays hidden until displayNotice decides whether the current character is already owned.
		this.buyBT.visible= false;

		CmyInstButton mBT1 = new CmyInstButton (storeBT);
		CmyInstButton mBT2 = new CmyInstButton (lankBT);
		CmyInstButton mBT3 = new CmyInstButton (buyBT);
		CmyInstButton bBT1 = new CmyInstButton (leftBT);
		CmyInstButton bBT2 = new CmyInstButton (rightBT);
		CmyInstButton mBT4 = new CmyInstButton (backBT);
		mBT1.mh += new myHnd(openStore);
		mBT2.mh += new myHnd(tempClick);
		mBT3.mh += new myHnd(buyClick);
		bBT1.mh += new myHnd(moveClick);
		bBT2.mh += new myHnd(moveClick);
		// These ids reach moveClick as a direction, -1 for left and 1 for right, and are passed on
		// unchanged to main.moveClick.
		bBT1.id = -1;
		bBT2.id = 1;
		mBT4.mh += new myHnd(backClick);
		btArray.Add(mBT1);
		btArray.Add(mBT2);
		btArray.Add(mBT3);
		btArray.Add(bBT1);
		btArray.Add(bBT2);
		myUtil mu = new myUtil();
		mu.setLoca ("btLeft", Vector2.zero, storeBT);
		mu.setLoca ("btRight", Vector2.zero, lankBT);
		mu.setLoca ("btCenter", new Vector2(0, 20 * scalHeight), have);
		mu.setLoca ("btCenter", Vector2.zero, buyBT);
		mu.setLoca ("btCenter", new Vector2(0, 150*scalHeight), notice);
		
		mu.setLoca ("topLeft", new Vector2(0,0), backBT);
		mu.setLoca ("topCenter", new Vector2(-5*scalWidth, 10*scalHeight), moonBT);
		mu.setLoca ("topRight", new Vector2(15*scalWidth, 10*scalHeight), bananaBT);

		mu.setLoca ("centerLeft", new Vector2(10*scalWidth,0), leftBT);
		mu.setLoca ("centerRight", new Vector2(10*scalWidth,0), rightBT);
		notice.gotoAndStop (1);
		this.bananaTxt = bananaBT.getChildByName<TextField> ("txt");
		this.moonTxt = moonBT.getChildByName<TextField> ("txt");
		// Must come after bananaTxt and moonTxt are assigned just above; called earlier, it would
		// dereference null fields.
		displayState ();
		
		// Both currency buttons share bananaCharge, which hides the whole overlay.
		CmyInstButton mBT7 = new CmyInstButton (moonBT);
		mBT7.mh += new myHnd(bananaCharge);
		btArray.Add (mBT7);
		
		CmyInstButton mBT6 = new CmyInstButton (bananaBT);
		mBT6.mh += new myHnd(bananaCharge);
		btArray.Add (mBT6);
		
		displayNotice (JsonData.Instance.curCharacterIntValue);
		makePopUp();
	}
	private void makePopUp(){
		Debug.Log("here???");
		myUtil mu = new myUtil();
		float sx = UnityEngine.Screen.width / 800f;
		this.popUp = new MovieClip ("gameUI/storeUI.swf:popUp");
		this.popUp.gotoAndStop (1);
		this.overlay.addChild (this.popUp);
		MovieClip bgBox = this.popUp.getChildByName<MovieClip>("bgBox");
		bgBox.alpha = 0.7f;
		bgBox.y = bgBox.x = -10;
		// Screen.width and 100 are both ints, so this is integer division: a 1080-wide screen
		// gives scale 10. The -10 offset pulls the dimming box past the top-left edge.
		bgBox.scaleX = UnityEngine.Screen.width/100;
		bgBox.scaleY = UnityEngine.Screen.height/100;
		
		MovieClip popBox = this.popUp.getChildByName<MovieClip>("popBox");
		popBox.scaleX = popBox.scaleY = sx;
		mu.setLoca ("center", Vector2.zero, popBox);
		
		
		MovieClip ok = popBox.getChildByName<MovieClip>("ok");
		MovieClip no = popBox.getChildByName<MovieClip>("no");
		CmyInstButton btOk = new CmyInstButton(ok);
		// The id tells popClick which button was pressed: 0 for ok, 1 for no.
		btOk.id = 0;
		btOk.mh += new myHnd(popClick);
		btArray.Add(btOk);
		CmyInstButton btNo = new CmyInstButton(no);
		btNo.id = 1;
		btNo.mh += new myHnd(popClick);
		btArray.Add(btNo);
		this.popUp.visible = false;
	
	}
	/// <summary>
	/// The price of 20 matches the label that displayNotice writes on the buy button. On success
	/// the currency text and owned state are refreshed; otherwise the popup opens.
	/// </summary>
	public void buyClick(int id){
		if(ItemWithMoneyUpdate.Instance.checkMoney(0, -20)){
			displayState();
			displayNotice (JsonData.Instance.curCharacterIntValue);
		}
		else{
			this.popUp.visible = true;
		}
	}
	/// <summary>
	/// Either button closes the popup; only ok (id 0) continues to bananaCharge, which also hides
	/// the overlay.
	/// </summary>
	private void popClick(int id){
		this.popUp.visible = false;
		if(id == 0){
			this.bananaCharge(0);
		}
	}
	/// <summary>
	/// Wrappers are released before control returns to the owner.
	/// </summary>
	private void backClick(int id){
		clear ();
		main.backClick ();
	}
	
	public void displayState(){
		this.bananaTxt.text = JsonData.Instance.banana;
		this.moonTxt.text = JsonData.Instance.coin;
	}
	private void bananaCharge(int id){
		overlay.visible = false;
	}
	
	private void moveClick(int id){
		main.moveClick (id);
	}
	
		private void clear(){
				foreach(CmyInstButton item in btArray){
						item.clear();
				}
		}
		private void startGame(int id){
				clear ();
				main.OnDisable ();
		}
		public void startEdit(int id){
			clear ();
			main.OnDisable ();
			UnityEngine.Application.LoadLevel ("mapTool2");
		}
		/// <summary>
		/// Example: num 2 shows notice frame 3 and both arrows; num 0 hides only the left arrow.
		/// curhave takes level1 of the last owned item whose name matches curCharacter, and
		/// int.Parse throws if that text is not numeric.
		/// </summary>
		public void displayNotice(int num){
			notice.gotoAndStop (num + 1);
			int curhave = 0;
			for(int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i ++){
				JsonData.Item item = (JsonData.Item)JsonData.Instance.arrayHaveCharacter[i];
				if(item != null){
					if(JsonData.Instance.curCharacter.Equals(item.itemName)){
						curhave = int.Parse(item.level1);
					}
				}
			}
			if(curhave>0){
				this.have.visible = true;
				this.buyBT.visible = false;
			}
			else{
				this.have.visible = false;
				this.buyBT.visible = true;
				TextField txt = buyBT.getChildByName<TextField>("txt");
				txt.text = "20";
			}
			
			if(num==0){
				this.leftBT.visible = false;
			}
			else if(num==4){
				this.rightBT.visible = false;
			}
			else{
				this.leftBT.visible = true;
				this.rightBT.visible = true;
			}
		}
		private void tempClick(int id){
			Debug.Log("temp Click");
		}
		private void openStore(int id){
		overlay.visible = false;
		
		}
		private void openCharge(int id){
		}

}
/// <summary>
/// Creates a clip from the map-editor library by symbol name, places it, adds it to the parent, and
/// reports clicks through mh with the clip and id.
/// </summary>
public class CmyButton{
		public MovieClip itemBT;
		public int id;
		public CmyButton(MovieClip _parent, string _name, float x, float y){
				itemBT = new MovieClip("mapTool2/mapEdit.swf:" + _name);
				itemBT.x = x;
				itemBT.y = y;
				itemBT.addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(itemClick));
				_parent.addChild(itemBT);
		}
		public event myHandler mh;
		private void itemClick(pumpkin.events.CEvent e){
				mh(itemBT, id);
		}
		
}
public class CobsBT{
		public MovieClip mBT;
		public int id;
		public int row;
		public int col;
		public int type;
		/// <summary>
		/// y is shifted up by the clip's height, so the y passed in becomes the clip's bottom edge.
		/// </summary>
		public CobsBT(MovieClip _parent, string _name, float x, float y){
				mBT = new MovieClip("mapTool2/mapEdit.swf:" + _name);
				mBT.x = x;
				mBT.y = y - mBT.height;
				mBT.addEventListener(MouseEvent.MOUSE_DOWN,  new EventDispatcher.EventCallback(itemDown));
				mBT.addEventListener(MouseEvent.MOUSE_UP, new EventDispatcher.EventCallback(itemUp));
				_parent.addChild(mBT);
		}
		public event dOverHandler mh;
		/// <summary>
		/// Dragging starts on press; on release the clip stops and passes itself to mh, so the
		/// owner can snap it and set row and col.
		/// </summary>
		private void itemDown(pumpkin.events.CEvent e){
				mBT.startDrag();
					
		}
		private void itemUp(pumpkin.events.CEvent e){
				//change pos
			mBT.stopDrag();
				mh(this);
		}
		/// <summary>
		/// Removes both listeners and detaches the clip from its parent.
		/// </summary>
		public void clear(){
			this.mBT.removeEventListener(MouseEvent.MOUSE_DOWN, new EventDispatcher.EventCallback(itemDown));
				this.mBT.removeEventListener(MouseEvent.MOUSE_UP, new EventDispatcher.EventCallback(itemUp));
				mBT.parent.removeChild(this.mBT);
		}
}
