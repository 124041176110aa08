/*
 * Runs the character tab inside the board: a horizontal carousel of character clips, an info panel
 * for the focused character, and buttons to select, buy or unlock it. tempCurCharacter is the
 * focused index. Mouse presses move it, the enter-frame handler eases the carousel toward tarX,
 * and displayInfo redraws the name, level gauge and button visibility from the owned-character
 * list. Selecting or buying writes the result into JsonData, saves it locally or sends it to the
 * server depending on login mode, and closes the board through parentClass.btClick(-1).
 */
using UnityEngine;
using System.Collections;

using pumpkin.events;
using pumpkin.display;
using pumpkin.text;

public class Uchar
{
	ArrayList btArray;
	/// <summary>
	/// Current carousel offset, eased toward tarX each frame. Starting at 270 puts the first clip
	/// in the center slot before the carousel eases to the saved character.
	/// </summary>
	float sx = 270;
	
	MovieClip mainMC;
	MovieClip mparent;
	
	/// <summary>
	/// Target offset 270 - 270 * index, which puts the focused clip at x = 270, e.g. index 2 gives
	/// -270, and clip 2 sits at -270 + 540 = 270.
	/// </summary>
	float tarX;
	
	MovieClip charMC;
	
	Uboard parentClass;
	int tempCurCharacter;
	public Uchar(Uboard _parentClass)
	{
		parentClass = _parentClass;
		mparent = parentClass.mainMC;
	}
	// Use this for initialization
	public void initTap () {
		if (JsonData.Instance.loginMode == LoginMode.China) {
            mainMC = new MovieClip("mySWF/common_china.swf:m_char");
		} else {
			mainMC = new MovieClip("mySWF/common.swf:m_char");
		}
		mainMC.x = 40;
		mainMC.y = 95;
		mparent.addChild (mainMC);
		
		tempCurCharacter = JsonData.Instance.curCharacterIntValue;
		tarX = (270-270*tempCurCharacter);
				
		charMC = mainMC.getChildByName<MovieClip>("char");
		charMC.clipRect = new Rect(1,28,538,324);
		for(int i=0;i<JsonData.Instance.arrayHaveCharacter.Count;i++)
		{
			MovieClip tCharMC = charMC.getChildByName<MovieClip>("ch"+i);
			tCharMC.stop();
			// Clips start 270 apart, and _onEnterFrame recomputes their positions every frame.
			tCharMC.x = 270+270*i;
		}
		
		charMC.addEventListener(CEvent.ENTER_FRAME,_onEnterFrame);
		charMC.addEventListener (MouseEvent.MOUSE_DOWN, _onMouseDown);
		
		displayInfo ();
		btArray = new ArrayList ();
		makeBT (mainMC, "choiceBT",0);
		makeBT (mainMC, "buyBT",1);
		makeBT (mainMC, "RMBunlockBT",2);
		makeBT (mainMC, "coinunlockBT",3);
	}
	
	void displayInfo()
	{
		MovieClip tNameMC = mainMC.getChildByName<MovieClip>("charName");
		// Frames are 1-based, so index 0 shows frame 1.
		tNameMC.gotoAndStop(tempCurCharacter+1);
		
		MovieClip tInfoMC = mainMC.getChildByName<MovieClip>("info");
		tInfoMC.gotoAndStop(tempCurCharacter+1);
		
		MovieClip tRMBMC = mainMC.getChildByName<MovieClip>("RMBunlockBT");
		MovieClip tCoinMC = mainMC.getChildByName<MovieClip>("coinunlockBT");
		
		int cur = 0;
		for(int i=0;i<JsonData.Instance.arrayHaveCharacter.Count;i++)
		{
			JsonData.Item item = JsonData.Instance.arrayHaveCharacter[i];
			if(item == null)
				continue;
			
			// The item code is built from the index, e.g. index 2 gives "A0003". level1 of the
			// matching item becomes the level, and with no match cur stays 0.
			string tCurCharacter = string.Format ("A000{0}", tempCurCharacter+1);
			if(tCurCharacter.Equals(item.itemCode))
			{
				Debug.Log("curCharacter : "+tCurCharacter);
				cur = (int.Parse(item.level1));
				break;
			}
		}
		MovieClip choiceBT = mainMC.getChildByName<MovieClip>("choiceBT");
		MovieClip buyBT = mainMC.getChildByName<MovieClip>("buyBT");
		// A negative level marks a character not yet owned. The buy button replaces choice, and
		// the shown level is reset to 0.
		if(cur >= 0)
		{
			choiceBT.visible = true;
			buyBT.visible = false;
		}
		else
		{
			choiceBT.visible = false;
			buyBT.visible = true;
			cur = 0;
			
			int price = GlobalData.characterPrice[tempCurCharacter];
			TextField buyTxt = buyBT.getChildByName<TextField>("txt");
			if(price < 0)
				price *= -1;
		}
		for(int i=0;i<JsonData.Instance.arrayHaveCharacter.Count;i++)
		{
			JsonData.Item item = JsonData.Instance.arrayHaveCharacter[i];
			if(item == null)
				continue;
			string tCurCharacter = string.Format ("A000{0}", tempCurCharacter+1);
			if(tCurCharacter.Equals(item.itemCode))
			{
				// A0004 is the only character that gets the cash and coin unlock buttons. They
				// show, with prices 8 and 80, while its level is 0, and hide once it is above 0.
				// Any other matched character hides them.
				if(item.itemCode.Equals("A0004"))
				{
					if(cur>0)
					{
						tRMBMC.visible = false;
						tCoinMC.visible = false;
					}
					else
					{
						tRMBMC.visible = true;
						tCoinMC.visible = true;
												
						buyBT.visible = false;
												
						TextField RMBTxt = tRMBMC.getChildByName<TextField>("t0");
						TextField CoinTxt = tCoinMC.getChildByName<TextField>("t0");
						RMBTxt.text = "8";
						CoinTxt.text = "80";
					}
					break;
				}

				else
				{
					// hideRMBandCoin
					tRMBMC.visible = false;
					tCoinMC.visible = false;
					break;
				}
			}
		}
		MovieClip gaugeMC = mainMC.getChildByName<MovieClip>("gauge");
		// The gauge fill is the level as a fraction of CHARACTER_UPGRADE_MAX.
		displayGauge(gaugeMC,(float)cur/GlobalData.CHARACTER_UPGRADE_MAX);
		
		TextField levText = mainMC.getChildByName<TextField>("lev");
		levText.text = cur+"";
	}
	
	
	void displayGauge(MovieClip tMC,float num)
	{
		MovieClip gfullMC = tMC.getChildByName<MovieClip>("gfull");
		if(num<=0)
		{
			gfullMC.visible = false;
		}
		else
		{
			gfullMC.visible = true;
			// The fill clip is cropped to 218 * fraction wide, e.g. 0.5 gives 109.
			gfullMC.clipRect = new Rect(0,0,218*num,23);
		}
	}
	
	public void _onMouseDown(CEvent e)
	{
		// Presses are ignored while the unlock dialog is open.
		if (GlobalData.isOnUnlockbuydialog)
			return;

		float xx = Input.mousePosition.x;

		// Presses in the right 40% of the screen step forward and the left 40% step back. The
		// middle 20% only refreshes the info.
		if(xx > Screen.width*0.6f)
		{
			tempCurCharacter++;
		}
		else if(xx < Screen.width*0.4f)
		{
			tempCurCharacter--;
		}

		// Clamped to indexes 0 to 4.
		tempCurCharacter = Mathf.Clamp(tempCurCharacter,0,4);

		tarX = (270-270*tempCurCharacter);
		
		Debug.Log(JsonData.Instance.curCharacterIntValue+"                "+tempCurCharacter);
		displayInfo();
	}
	
	public void _onEnterFrame(CEvent e)
	{
		// Moves half the remaining distance each frame, e.g. from 270 toward -270 the offset goes
		// 0, then -135, then -202.5.
		float dis = (tarX-sx)*0.5f;
		sx += dis;
		for(int i=0;i<JsonData.Instance.arrayHaveCharacter.Count;i++)
		{
			MovieClip tCharMC = charMC.getChildByName<MovieClip>("ch"+i);
			tCharMC.x = sx+270*i;
			
			float dis2 = Mathf.Abs(270-tCharMC.x);
			if(dis2 < 260)
			{
				// Clips shrink with distance from the center slot at 270, e.g. 135 away gives 1 -
				// 0.3 * 0.5 = 0.85. From 260 away on, they stay at 0.7.
				tCharMC.scaleX = tCharMC.scaleY = 1-(0.3f*dis2/270);
			}
			else
			{
				tCharMC.scaleX = tCharMC.scaleY = 0.7f;
			}
			
			// Only clips scaled above 0.9, that is within 90 of center, animate.
			if(tCharMC.scaleX > 0.9f)
			{
				tCharMC.play();
			}
			else
			{
				tCharMC.stop();
			}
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
		if (GlobalData.isOnUnlockbuydialog)
			return;

		string tCurCharacter = string.Format ("A000{0}", tempCurCharacter+1);
		if (id == 0) {			
			// Choice commits the focused index. Kakao mode closes the board only after the server
			// update succeeds, while China mode saves the private data locally and closes at once.
			JsonData.Instance.curCharacterIntValue = tempCurCharacter;
			if (JsonData.Instance.loginMode == LoginMode.Kakao) {
				UserUpdate.Instance.userUpdateForKakao (0, this.userUpdateSuccessForKakao, this.userUpdateFailForKakao);
			} else if (JsonData.Instance.loginMode == LoginMode.China) {
				PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
				parentClass.btClick(-1);
			}
		}
		else if(id == 1 || id == 2)
		{
			TitleNGUIManager._instance.initPage(Title_Page.Title_Page_UnlockBuyDiaog);
			
			if(UnlockBuyDialog._instance!=null)
			{
				// Buy and cash unlock both go through UnlockBuyDialog, passing the button id and
				// the focused index.
				UnlockBuyDialog._instance.SetInfo(1,id,tempCurCharacter);
				
			}
						
		}
		else if(id == 3)
		{
			// Coin unlock needs 80 coins. Without them, isBuyCoin is set so the popup's OK button
			// opens the coin store.
			if(ItemWithMoneyUpdate.Instance.checkMoney(0, -80))
			{
				characterBuyForChina(tCurCharacter);
			}
			else
			{
                GlobalData.isBuyCoin = true;
                parentClass.mparent.makePop ();
			}
		}
	}

	/// <summary>
	/// Runs the same local purchase as the coin unlock, for the focused character.
	/// </summary>
	public void BuyRole()
	{
		string tCurCharacter = string.Format ("A000{0}", tempCurCharacter+1);
		characterBuyForChina(tCurCharacter);
	}

	private void jiesuoquanbujuese()
	{
		// Calls the purchase for codes A0001 to A0005 in turn.
		for(int i=1;i<=5;i++)
		{
			characterBuyForChina("A000"+i);
		}

	}

    
	private void characterBuyForChina(string curCharacter) {
		Debug.Log("juese mingzi   ---====   " + curCharacter);
		for (int i=0; i<JsonData.Instance.arrayHaveCharacter.Count; i++) {
			JsonData.Item item = JsonData.Instance.arrayHaveCharacter [i];
			
			if(item==null)
				continue;
			
			if (curCharacter.Equals(item.itemCode)) {
				// Setting both levels to "1" marks the character as owned, so displayInfo shows
				// choice next time.
				item.level1 = "1";
				item.level2 = "1";
			}
		}
		
		parentClass.mparent.displayState();
		JsonData.Instance.curCharacterIntValue = tempCurCharacter;

        // The updated list is saved through PlayerPrefsX's encrypted SetString before the board
        // closes.
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        parentClass.btClick(-1);
	}

	private void itemWithMoneyUpdateComplete()
	{
		Debug.Log ("itemWithMoneyUpdateComplete Success!");

		parentClass.mparent.displayState();
		JsonData.Instance.curCharacterIntValue = tempCurCharacter;

		// After the money update, the chosen character is pushed to the server, and
		// userUpdateSuccessForKakao closes the board.
		UserUpdate.Instance.userUpdateForKakao(0, this.userUpdateSuccessForKakao, this.userUpdateFailForKakao);

	}

	private void itemWithMoneyUpdateError(string message)
	{
		Debug.Log ("itemWithMoneyUpdateError Error! : "+message); 
	}

	private void userUpdateSuccessForKakao()
	{
		Debug.Log ("userUpdateSuccessForKakao Success!");
		
		parentClass.btClick(-1);
	}
	
	private void userUpdateFailForKakao(string message)
	{
		Debug.Log ("userUpdateFailForKakao Error! : "+message); 
	}
	
	public void clear()
	{
		// The carousel listeners and all button handlers are detached before the tab clip is
		// removed from the board.
		charMC.removeEventListener(CEvent.ENTER_FRAME,_onEnterFrame);
		charMC.removeEventListener (MouseEvent.MOUSE_DOWN, _onMouseDown);
		
		foreach (CmyInstButton inst in btArray) {
			inst.clear();
			inst.mh -= btClick;
		}
		
		mparent.removeChild (mainMC);
	}
}
