/*
 * A weapon upgrade tab drawn inside the parent Uboard clip, with weapon sprites in a horizontal
 * carousel. initTap must run first: it builds the clip, places sprites "ch0", "ch1" and so on, and
 * hooks enter-frame and mouse-down. Mouse-down steps JsonData's curWeaponIntValue and sets the
 * scroll target tarX, and each enter-frame eases sx toward tarX while scaling sprites by their
 * distance from the center slot. displayInfo reads the selected weapon's level from
 * arrayHaveWeapon and sets the buttons, prices, power text and gauges. btClick performs upgrade,
 * buy, select and one-key unlock through ItemWithMoneyUpdate or a local save depending on login
 * mode, and ends by refreshing the parent and this tab.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

public class Uweapone {

	private ArrayList btArray;
	
	private MovieClip mainMC;
	private MovieClip mparent;

	private Uboard parentClass;

	private int curChar;
	/// <summary>
	/// Current scroll offset; it starts at WEAPON_SHOP_WIDTH, the offset that centers weapon 0.
	/// </summary>
	private float sx = GlobalData.WEAPON_SHOP_WIDTH;
	/// <summary>
	/// Scroll target, WIDTH - WIDTH*index: index 0 gives WIDTH, index 1 gives 0, index 2 gives
	/// -WIDTH.
	/// </summary>
	private float tarX;

	/// <summary>
	/// Gauge fill fraction per level, read at lev and lev+1, so it needs more entries than
	/// WEAPON_UPGRADE_MAX_LEVEL + 1.
	/// </summary>
	private float[] lbi = {0,0.34f,0.68f, 1, 1};

	private MovieClip charMC;

	public Uweapone( Uboard _parentClass ) {
		parentClass = _parentClass;

		// The tab clip is added as a child of the parent's main clip and removed from it in
		// clear().
		mparent = parentClass.mainMC;
	}

	public void initTap() {
		if( JsonData.Instance.loginMode == LoginMode.China ) {
			mainMC = new MovieClip( "mySWF/common_china.swf:m_weapone" );
		} else {
			mainMC = new MovieClip( "mySWF/common.swf:m_weapone" );
		}
		mainMC.x = 40;
		mainMC.y = 95;
		mparent.addChild( mainMC );

		tarX = GlobalData.WEAPON_SHOP_WIDTH - GlobalData.WEAPON_SHOP_WIDTH*JsonData.Instance.curWeaponIntValue;
		charMC = mainMC.getChildByName<MovieClip>( "weapone" );
		// Masks the carousel so sprites outside this rectangle are not drawn.
		charMC.clipRect = new Rect(1,28,538,324);

		for( int i=0; i<JsonData.Instance.arrayHaveWeapon.Count; i++ ) {
			MovieClip tMC = charMC.getChildByName<MovieClip>( "ch"+i );
			tMC.stop();
			// Same formula as _onEnterFrame with sx at WIDTH, so the sprites start where the first
			// frame expects them.
			tMC.x = GlobalData.WEAPON_SHOP_WIDTH + GlobalData.WEAPON_SHOP_WIDTH*i;
		}
	
		charMC.addEventListener(CEvent.ENTER_FRAME, _onEnterFrame ); 
		charMC.addEventListener(MouseEvent.MOUSE_DOWN, _onMouseDown );
		
		displayInfo();

		btArray = new ArrayList();
		makeBT( mainMC, "levUp_0", 0 );
		makeBT( mainMC, "buyBT", 1 );
		makeBT( mainMC, "choiceBT", 2 );
		makeBT( mainMC, "oneKeyUnlockWeaponBT", 3 );
	}
	
	/// <summary>
	/// Num is a fraction of the 218-pixel bar; e.g. 0.34 clips it to about 74 pixels, and 0 hides
	/// the fill.
	/// </summary>
	void displayGauge(MovieClip tMC, float num) {
		MovieClip gage = tMC.getChildByName<MovieClip>("gfull");
		if( num == 0 ) {
			gage.visible = false;
		} else {
			gage.visible = true;
			gage.clipRect = new Rect(0,0,218*num,23);
		}
	}

	void displayInfo() {
		Debug.Log("tempWeapon : "+JsonData.Instance.curWeaponIntValue);
		// The coconut object is shown only while weapon index 1 is selected; the null check skips
		// this when the manager instance is absent.
		if (TitleNGUIManager._instance != null) {
			if (JsonData.Instance.curWeaponIntValue == 1) {
				TitleNGUIManager._instance.coconut.SetActive(true);
			} else {
				TitleNGUIManager._instance.coconut.SetActive(false);
			}
		}

		MovieClip tNameMC = mainMC.getChildByName<MovieClip>("wName");
		tNameMC.gotoAndStop( JsonData.Instance.curWeaponIntValue + 1);
		MovieClip buyBT = mainMC.getChildByName<MovieClip>("buyBT");
		MovieClip levUpBT = mainMC.getChildByName<MovieClip>("levUp_0");
		MovieClip choiceBT = mainMC.getChildByName<MovieClip>("choiceBT");
		MovieClip gage_0 = mainMC.getChildByName<MovieClip>("gauge_0");
		MovieClip gage_1 = mainMC.getChildByName<MovieClip>("gauge_1");

		MovieClip oneKeyBT = mainMC.getChildByName<MovieClip>("oneKeyUnlockWeaponBT");
		
		int lev = 0;
		// The level comes from the item whose itemCode equals curWeapon; with no match, lev stays
		// 0 and the weapon is shown as not owned.
		for(int i = 0; i<JsonData.Instance.arrayHaveWeapon.Count; i++) {
			Debug.Log("^^^^^^^^^^^^^^^^^^^^  ===  "+ JsonData.Instance.arrayHaveWeapon.Count);
			JsonData.Item temp = JsonData.Instance.arrayHaveWeapon[i];
			if( temp == null ) {
				continue;
			}
			if( JsonData.Instance.curWeapon.Equals(temp.itemCode) ) {
				Debug.Log("curWeapon : "+JsonData.Instance.curWeapon);
				lev = int.Parse(temp.level1);
				break;
			}
		}
		Debug.Log("curWeaponLevel 1 : "+lev);
		// Clamping keeps lev in range for the weaponPower, weaponUpgradePrice and lbi lookups
		// below.
		lev = Mathf.Clamp(lev, 0, GlobalData.WEAPON_UPGRADE_MAX_LEVEL);
		Debug.Log("curWeaponLevel 2 : "+lev);

		float tPower = GlobalData.weaponPower[JsonData.Instance.curWeaponIntValue, lev];
		
		
		if( lev > 0 ) {
			buyBT.visible = false;
			if( lev < GlobalData.WEAPON_UPGRADE_MAX_LEVEL ) {
				levUpBT.visible = true;
				
				MovieClip lKindMC = levUpBT.getChildByName<MovieClip>("kind");
				int lPrice = GlobalData.weaponUpgradePrice[JsonData.Instance.curWeaponIntValue, lev];
				TextField priceTxt = levUpBT.getChildByName<TextField>("txt");
				// The sign of the upgrade price picks the currency frame: zero or positive uses
				// frame 1, negative uses frame 2 and is shown without the sign, e.g. -30 shows
				// "30".
				if( lPrice >= 0 ){
					lKindMC.gotoAndStop(1);
				} else {
					lKindMC.gotoAndStop(2);
					lPrice = lPrice * (-1);

				}
				priceTxt.text = lPrice+"";
			} else {
				levUpBT.visible = false;
			}
			choiceBT.visible = true;
			oneKeyBT.visible = true;
		} else {
			buyBT.visible = true;
			levUpBT.visible = false;
			choiceBT.visible = false;
			oneKeyBT.visible = false;

			int wPrice = GlobalData.weaponPrice[JsonData.Instance.curWeaponIntValue];
			if( wPrice < 0 ){
				wPrice = wPrice * (-1);
			}
		}
		
		int next = lev+1;
		MovieClip tPowerMC = mainMC.getChildByName<MovieClip>("next");
		TextField tLevTxt = mainMC.getChildByName<TextField>("lev");
		// At max level the next-level panel shows frame 2 and the second gauge is hidden;
		// otherwise it shows the power at lev and lev+1.
		if( lev == GlobalData.WEAPON_UPGRADE_MAX_LEVEL ) {
			tPowerMC.gotoAndStop(2);
			gage_1.visible = false;
		} else {
			gage_1.visible = true;
			tPowerMC.gotoAndStop(1);
			TextField tNext = tPowerMC.getChildByName<TextField>("nlev");
			tNext.text = next+"";
			
			int tPre = GlobalData.weaponPower[JsonData.Instance.curWeaponIntValue, lev];
			int tNPow = GlobalData.weaponPower[JsonData.Instance.curWeaponIntValue, next];
			TextField tFpow = tPowerMC.getChildByName<TextField>("pre");
			tFpow.text = tPre+"";
			TextField tNpow = tPowerMC.getChildByName<TextField>("next");
			tNpow.text = tNPow+"";
		}
		tLevTxt.text = lev+"";


		
		// The first gauge shows the current level's fill and the second the next level's.
		displayGauge(gage_0, lbi[lev]);
		displayGauge(gage_1, lbi[lev+1]);
	}
	
	public void _onMouseDown( CEvent e ) {
		if( GlobalData.isOnUnlockbuydialog ){
			return;
		}

		// A touch right of 60% of the screen width moves to the next weapon and left of 40% to the
		// previous one; the middle band only refreshes. The index is clamped to 0..2.
		float touchPoint = Input.mousePosition.x;
		if( touchPoint > Screen.width*0.6f ) {
			JsonData.Instance.curWeaponIntValue += 1;
		} else if ( touchPoint < Screen.width*0.4f ) {
			JsonData.Instance.curWeaponIntValue -= 1;
		}
		JsonData.Instance.curWeaponIntValue = Mathf.Clamp(JsonData.Instance.curWeaponIntValue, 0, 2);

		tarX = GlobalData.WEAPON_SHOP_WIDTH - GlobalData.WEAPON_SHOP_WIDTH*JsonData.Instance.curWeaponIntValue;
		displayInfo();
	}

	public void _onEnterFrame( CEvent e ) {
		// Each frame covers half the remaining distance, e.g. a gap of 100 becomes 50, then 25, so
		// the motion slows as it nears tarX.
		float tDist = (tarX - sx)*0.5f;
		sx += tDist;
		for( int i=0; i<JsonData.Instance.arrayHaveWeapon.Count; i++ ) {
			MovieClip tMC = charMC.getChildByName<MovieClip>("ch"+i);
			tMC.x = sx + GlobalData.WEAPON_SHOP_WIDTH*i;

			// Distance from the center slot at x = WIDTH; the scale falls 0.3 per WIDTH of
			// distance and is fixed at 0.7 from 260 pixels out. Only sprites above 0.9 play their
			// animation.
			float mGap = Mathf.Abs( GlobalData.WEAPON_SHOP_WIDTH - tMC.x );
			if( mGap < 260 ) {
				tMC.scaleX = tMC.scaleY = 1 - 0.3f*mGap/GlobalData.WEAPON_SHOP_WIDTH;
			} else {
				tMC.scaleX = tMC.scaleY = 0.7f;
			}

			if( tMC.scaleX > 0.9f ) {
				tMC.play();
			} else {
				tMC.stop();
			}
		}
	}

	void makeBT(MovieClip _parent, string _name, int _id) {
		MovieClip target = _parent.getChildByName<MovieClip>(_name);
		CmyInstButton bt = new CmyInstButton(target);
		bt.id = _id;
		bt.mh += new myHnd(btClick);
		btArray.Add(bt);
	}
	
	public void btClick(int id) {
		Debug.Log("btClick select weapon : "+JsonData.Instance.curWeapon);

		if( GlobalData.isOnUnlockbuydialog ){
			return;
		}

		if( id == 0 ) {
			// Level of the selected weapon, which picks the upgrade price. A positive price is
			// checked against the first checkMoney amount and a negative one against the second.
			// On a shortage, isBuyCoin is false for the first amount and true for the second
			// before the parent popup opens.
			int temp = 0;
			for(int i = 0; i<JsonData.Instance.arrayHaveWeapon.Count; i++) {
				JsonData.Item temp1 = JsonData.Instance.arrayHaveWeapon[i];
				if( temp1 == null ) {
					continue;
				}
				if( JsonData.Instance.curWeapon.Equals(temp1.itemCode) ) {
					temp = int.Parse(temp1.level1);
				}
			}

			int levPrice = GlobalData.weaponUpgradePrice[JsonData.Instance.curWeaponIntValue, temp];
			Debug.Log("levPrice : "+levPrice);
			if( levPrice > 0 ) {
				if( ItemWithMoneyUpdate.Instance.checkMoney(-levPrice, 0) ) {
					
					if( JsonData.Instance.loginMode == LoginMode.Kakao ) {
						ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(JsonData.Instance.curWeapon, temp+1, 0, new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateComplete(itemWithMoneyUpdateComplete), new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateError(itemWithMoneyUpdateError));
					} else if( JsonData.Instance.loginMode == LoginMode.China ) {
						weaponBuyForChina(temp+1);
					}
				} else {
					GlobalData.isBuyCoin = false;
					parentClass.mparent.makePop();
				}
			}else{
				if( ItemWithMoneyUpdate.Instance.checkMoney(0, levPrice) ) {
					
					if( JsonData.Instance.loginMode == LoginMode.Kakao ) {
						ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(JsonData.Instance.curWeapon, temp+1, 0, new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateComplete(itemWithMoneyUpdateComplete), new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateError(itemWithMoneyUpdateError));
					} else if( JsonData.Instance.loginMode == LoginMode.China ) {
						weaponBuyForChina(temp+1);
					}
				} else {
					GlobalData.isBuyCoin = true;
					parentClass.mparent.makePop();
				}
			}
		} else if( id == 1 ) {
			// Buy follows the upgrade pattern at level 1, except that a price of zero or less in
			// China mode opens UnlockBuyDialog instead of buying straight away.
			int wePrice = GlobalData.weaponPrice[JsonData.Instance.curWeaponIntValue];
			Debug.Log("wePrice : "+wePrice);
			if( wePrice > 0 ) {
				if( ItemWithMoneyUpdate.Instance.checkMoney(-wePrice, 0) ) {
					
					if( JsonData.Instance.loginMode == LoginMode.Kakao ) {
						ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(JsonData.Instance.curWeapon, 1, 0, new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateComplete(itemWithMoneyUpdateComplete), new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateError(itemWithMoneyUpdateError));
					} else if( JsonData.Instance.loginMode == LoginMode.China ) {
						weaponBuyForChina(1);
					}
				} else {
					GlobalData.isBuyCoin = false;
					parentClass.mparent.makePop();
				}
			} else {
				if( ItemWithMoneyUpdate.Instance.checkMoney(0, 0) ) {
					
					if( JsonData.Instance.loginMode == LoginMode.Kakao ) {
						ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(JsonData.Instance.curWeapon, 1, 0, new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateComplete(itemWithMoneyUpdateComplete), new ItemWithMoneyUpdate.delegateItemWithMoneyUpdateError(itemWithMoneyUpdateError));
					} else if( JsonData.Instance.loginMode == LoginMode.China ) {
						TitleNGUIManager._instance.initPage(Title_Page.Title_Page_UnlockBuyDiaog);
						if(UnlockBuyDialog._instance != null) {
							UnlockBuyDialog._instance.SetInfo(2, id, 0);
						}
					}
				} else {
					GlobalData.isBuyCoin = true;
					parentClass.mparent.makePop();
				}
			}
		} else if ( id == 2 ) {
			// Select: both modes end in Uboard.btClick(-1), through the user update callback in
			// Kakao mode or right after the local save in China mode.
			if( JsonData.Instance.loginMode == LoginMode.Kakao ) {
				UserUpdate.Instance.userUpdateForKakao(0, new UserUpdate.delegateUserUpdateForKakaoSuccess(userUpdateSuccessForKakao), new UserUpdate.delegateUserUpdateForKakaoFail(userUpdateFailForKakao));
			} else if( JsonData.Instance.loginMode == LoginMode.China ) {
				PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
				parentClass.btClick(-1);
			}
		} else if (id == 3) {
			// One-key unlock opens UnlockBuyDialog only when the selected weapon is below max
			// level.
			for(int i = 0; i<JsonData.Instance.arrayHaveWeapon.Count; i++) {
				JsonData.Item temp = JsonData.Instance.arrayHaveWeapon[i];
				if( temp == null ) {
					continue;
				}
				if( JsonData.Instance.curWeapon.Equals(temp.itemCode) ) {
					if( int.Parse(temp.level1) < GlobalData.WEAPON_UPGRADE_MAX_LEVEL ) {
						TitleNGUIManager._instance.initPage(Title_Page.Title_Page_UnlockBuyDiaog);
						if(UnlockBuyDialog._instance != null) {
							UnlockBuyDialog._instance.SetInfo(2, id, 0);
						}
					}
				}
			}
		}
	} 

	//全部解锁
	public void WeaponToMaxlevel() {
		// Sets the selected weapon to max level through the local save path.
		weaponBuyForChina(GlobalData.WEAPON_UPGRADE_MAX_LEVEL);
	}
	
	/// <summary>
	/// Writes level1 as a string and resets level2 to "0" for each entry matching curWeapon, then
	/// saves all private data locally and refreshes the parent and this tab.
	/// </summary>
	public void weaponBuyForChina(int level1) {
		for(int i = 0; i<JsonData.Instance.arrayHaveWeapon.Count; i++) {
			JsonData.Item temp = JsonData.Instance.arrayHaveWeapon[i];
			if( temp == null ) {
				continue;
			}
			if( JsonData.Instance.curWeapon.Equals(temp.itemCode) ) {
				temp.level1 = string.Format("{0}", level1);
				temp.level2 = "0";
			}
		}

		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		parentClass.mparent.displayState();
		displayInfo();
	}

	/// <summary>
	/// Same effect as WeaponToMaxlevel, with the save and refresh steps written out in full.
	/// </summary>
	public void OneKeyLevelFull() {
		for(int i = 0; i<JsonData.Instance.arrayHaveWeapon.Count; i++) {
			JsonData.Item temp = JsonData.Instance.arrayHaveWeapon[i];
			if( temp == null ) {
				continue;
			}
			if( JsonData.Instance.curWeapon.Equals(temp.itemCode) ) {
				temp.level1 = string.Format("{0}", GlobalData.WEAPON_UPGRADE_MAX_LEVEL);
				temp.level2 = "0";
			}
		}

		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		parentClass.mparent.displayState();
		displayInfo();
	}

	void itemWithMoneyUpdateComplete() {
		Debug.Log("itemWithMoneyUpdateComplete Success!");
		// Called after the server item update succeeds, so the new level and money show at once.
		parentClass.mparent.displayState();
		displayInfo();
	}

	void itemWithMoneyUpdateError(string message) {
		Debug.Log("itemWithMoneyUpdateError Error! : "+message);
	}

	void userUpdateSuccessForKakao() {
		Debug.Log("userUpdateSuccessForKakao Success!");
		parentClass.btClick(-1);
	}

	void userUpdateFailForKakao(string message) {
		Debug.Log("userUpdateFailForKakao Error! : "+message);
	}

	/// <summary>
	/// Listeners are removed first so enter-frame stops updating charMC once the clip is detached;
	/// btArray is not emptied, because initTap makes a new one.
	/// </summary>
	public void clear() {
		charMC.removeEventListener(CEvent.ENTER_FRAME, _onEnterFrame ); 
		charMC.removeEventListener(MouseEvent.MOUSE_DOWN, _onMouseDown );

		foreach( CmyInstButton mBT in btArray ) {
			mBT.clear();
			mBT.mh -= new myHnd(btClick);
		}
		
		mparent.removeChild( mainMC );
	}
}
