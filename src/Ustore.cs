/*
 * A store popup built from SWF movie clips, with tabs for trading bananas for flowers and for
 * buying bananas or coins. initPage builds and wires the clip once per opening, guarded by isOpen,
 * then selects a tab through makeTap, which sets the tab frame and fills the price labels through
 * setKind. btClick routes button ids: -1 closes, 0 to 2 switch tabs, and 10 and up are buy slots.
 * Coin purchases run as a callback chain: androidPurchaseComplete calls PurchaseInsert,
 * jsonPurchaseInsertComplete adds the coins and stores them in tempCoin, then UserMoneyUpdate
 * leads to jsonUserMoneyUpdateComplete, which refreshes the parent and requests the consume.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.text;

public class Ustore {

	/// <summary>
	/// Every button made by makeBT, kept so clear() can detach btClick; a new list is made on each
	/// opening.
	/// </summary>
	private ArrayList btArray;

	public MovieClip mainMC;
	public MovieClip subMC;

	private titleOverlayCamera mparent;
	/// <summary>
	/// Index of the visible tab, or -1 before any is shown; btClick uses it to ignore a click on
	/// the current tab and to decide what a buy slot buys.
	/// </summary>
	private int tapNum;

	private Stage baseMC;
	private Vector2 scale;

	private bool isOpen;

	/// <summary>
	/// Coin amount of the last purchase, held across the asynchronous server round trip so
	/// jsonUserMoneyUpdateComplete can use it.
	/// </summary>
	private int tempCoin;

	public Ustore( Stage _baseMC, titleOverlayCamera _parent, Vector2 _scale ) {
		baseMC = _baseMC;
		mparent = _parent;
		scale = _scale;
		
		tapNum = -1;
		isOpen = false;
	}

	public void initPage(int num) {
		if( !isOpen ) {
			if( JsonData.Instance.loginMode == LoginMode.China ) {
				mainMC = new MovieClip( "mySWF/common_china.swf:m_store" );
			} else {
				mainMC = new MovieClip( "mySWF/common.swf:m_store");
			}
			// The smaller axis scale keeps the 640-wide clip inside the screen; e.g. scale (1.5,
			// 1.2) gives 1.2, so the clip is 768 wide and on a 1024-wide screen x = (1024-768)/2 =
			// 128.
			float ty = Mathf.Min( scale.x, scale.y );
			mainMC.scaleX = mainMC.scaleY = ty;
			mainMC.x = Mathf.Abs((Screen.width - 640*ty)/2);
			mainMC.y = 85*scale.y;
			baseMC.addChild( mainMC );

			btArray = new ArrayList();
			// Id -1 is close and ids 0 to 2 are tabs; buy slots get 10 plus the slot index so
			// btClick can tell them apart with id >= 10.
			makeBT( mainMC, "closeBT", -1 );

			makeBT( mainMC, "bt_0", 0 );
			makeBT( mainMC, "bt_1", 1 );
			makeBT( mainMC, "bt_2", 2 );

			// Must be found before makeTap runs, because makeTap sets this clip's frame.
			subMC = mainMC.getChildByName<MovieClip>( "inbox" );
			for( int i=0; i< 4; i++) {
				makeBT( mainMC, "buyBT_"+i, 10+i );
			}

			isOpen = true;

			AndroidAPIManager.Instance.setIABDelegate(new AndroidAPIManager.androidPurchaseDelegate(androidPurchaseComplete), new AndroidAPIManager.androidConsumeDelegate(androidConsumeComplete));
		}

		// Also runs when the store is already open, so a second initPage call only switches the
		// tab.
		makeTap( num );
	}

	/// <summary>
	/// Picks a price table and a kind frame for num 1 to 3 and writes the first four table entries
	/// into the four buy slots; any other num keeps kind 1 with the flower table. Kind 3 shows
	/// prices with ".00", e.g. 6 becomes "6.00".
	/// </summary>
	void setKind(int num) {
		int tKind = 1;
		int[] tData = GlobalData.needBananaForFlowerCharge;
		if( num == 1 ) {
			tKind = 2;
			tData = GlobalData.needBananaForFlowerCharge;
		} else if( num == 2 ) {
			tKind = 3;

			int tCarrier = Purchase.getCarrier();
			tData = GlobalData.needRmbForBananaCharge_CT;
		} else if( num == 3 ) {
			tKind = 3;

			int tCarrier = Purchase.getCarrier();
			tData = GlobalData.needRmbForCoinCharge_CT;
		}

		for( int i=0; i<4; i++) {
			MovieClip tMC = mainMC.getChildByName<MovieClip>( "buyBT_"+i );
			MovieClip tKindMC = tMC.getChildByName<MovieClip>( "kind" );
			TextField mTf = tMC.getChildByName<TextField>( "txt" );
			mTf.text = tData[i]+"";
			if( tKind == 3 ) {
				mTf.text = mTf.text+".00";
			}
			tKindMC.gotoAndStop( tKind );
		}
	}

	void makeTap( int num ) {
		// Movie clip frames start at 1, so tab 0 shows frame 1 and maps to setKind(1).
		subMC.gotoAndStop( num+1 );
		if( num == 0 ) {
			setKind(1);
		} else if( num == 1 ) {
			setKind(2);
		} else if( num == 2 ) {
			setKind(3);
		}
		tapNum = num;
	}

	public void setVisible(bool res) {
		mainMC.visible = res;
	}

	void makeBT(MovieClip _parent, string _name, int _id) {
		MovieClip target = _parent.getChildByName<MovieClip>(_name);
		CmyInstButton bt = new CmyInstButton(target);
		bt.id = _id;
		bt.mh += new myHnd(btClick);
		btArray.Add(bt);
	}

	public void btClick(int id) {
		// While either purchase dialog is up, every store button is ignored so a second dialog
		// cannot stack on top.
		if( GlobalData.isOnShopbuydialog ) {
			return;
		}

		if( GlobalData.isOnBuyflowerdialog ) {
			return;
		}

		
		Debug.Log("wo chou chou dao di shi shen me anniu    "+ id);

		if( id == 0 ) {
			if( tapNum == id ) {
				return;
			}
			makeTap( 0  );
		} else if( id == 1 ) {
			if( tapNum == id ) {
				return;
			}
			makeTap( 1  );
		} else if( id == 2 ) {
			if( tapNum == id ) {
				return;
			}
			makeTap( 2  );
		} else if( id == -1 ) {
			// Handlers are detached before the clip is removed, and isOpen is reset so the next
			// initPage rebuilds everything.
			clear();
			baseMC.removeChild(mainMC);
			isOpen = false;
			mparent.closePop();
		}

		// Maps the button id back to a slot, e.g. id 12 becomes slot 2. Tab 0 opens the flower
		// alert with the slot's shop count and the banana cost passed as a negative amount; other
		// tabs hand the tab and slot to ShopBuyDialog.
		if( id >= 10 ) {
			id = id - 10;

			if( tapNum == 0 ) {
				GlobalData.isOnBuyflowerdialog = true;
				GameObject tAlert = GlobalFunction.Instance.findAlertView();
				tAlert.GetComponent<AlertView>().setBuyCount(GlobalData.receiveShopData[0, id], 0, -GlobalData.needBananaForFlowerCharge[id], 0, string.Empty);
				tAlert.GetComponent<AlertView>().showAlertView(AlertViewStyle.Buy_Flower, new AlertView.alertViewDelegate(alertViewClickButtonIndex));
			} else {
				TitleNGUIManager._instance.initPage(Title_Page.Title_Page_ShopBuyDialog);
				if(ShopBuyDialog._instance != null) {
					ShopBuyDialog._instance.SetInfo(tapNum, id);
				}
			}
			mparent.displayState();
		}
	}

	void alertViewClickButtonIndex(AlertView alertView) {
		// Acts only on OK. A failed money check for flowers re-shows the same alert as Need_Coin
		// with this callback, and OK there switches to tab 2, as Need_Banana switches to tab 1.
		Debug.Log( string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));

		if( alertView.buttonIndex == GlobalData.ALERTVIEW_OK ) {			
			
			if( alertView.alertViewStyle == AlertViewStyle.Buy_Flower ) {
				if( ItemWithMoneyUpdate.Instance.checkMoney(alertView.banana, alertView.coin) ) {
					if( JsonData.Instance.loginMode == LoginMode.Kakao ) {
						UserUpdate.Instance.userUpdateForKakao(alertView.flower, new UserUpdate.delegateUserUpdateForKakaoSuccess(userUpdateSuccessForKakao), new UserUpdate.delegateUserUpdateForKakaoFail(userUpdateFailForKakao));
					} else if( JsonData.Instance.loginMode == LoginMode.China ) {
						// Flower is stored as a string, so it is parsed, added and written back,
						// e.g. "5" plus 3 gives "8"; the whole private data is then saved locally.
						JsonData.Instance.flower = (int.Parse(JsonData.Instance.flower)+alertView.flower)+"";
						PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
						mparent.displayState();
					}
				} else {
					alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Need_Coin, new AlertView.alertViewDelegate(alertViewClickButtonIndex));
				}
			} else if( alertView.alertViewStyle == AlertViewStyle.Buy_Banana ) { 
				AndroidAPIManager.Instance.purchaseSuccess(alertView.purchase_itemCode);
			} else if( alertView.alertViewStyle == AlertViewStyle.Buy_Coin ) { 
				AndroidAPIManager.Instance.purchaseSuccess(alertView.purchase_itemCode);
			} else if( alertView.alertViewStyle == AlertViewStyle.Need_Banana ) { 
				makeTap( 1 );
			} else if( alertView.alertViewStyle == AlertViewStyle.Need_Coin ) { 
				makeTap( 2 );
			}
		} 
	}

	void userUpdateSuccessForKakao() {
		Debug.Log("userUpdateSuccessForKakao");
		// Second step after the user update: the money update, whose success leads to
		// jsonUserMoneyUpdateComplete.
		JsonRequestHandler.Instance.UserMoneyUpdate(new JsonResponseHandler.delegateUserMoneyUpdateComplete(jsonUserMoneyUpdateComplete), new JsonResponseHandler.delegateUserMoneyUpdateError(jsonUserMoneyUpdateError));
	}

	void userUpdateFailForKakao(string message) {
		Debug.Log("userUpdateFailForKakao Error! : "+message);
	}

	void jsonUserMoneyUpdateComplete() {
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		mparent.displayState();
		AndroidAPIManager.Instance.consumeRequest(tempCoin+"");
	}

	void jsonUserMoneyUpdateError(string message) {
		Debug.Log("jsonUserMoneyUpdateError Error! : "+message);
	}

	///android In app billing delegate///
	void androidPurchaseComplete( string itemCode ) {
		// Turns a billing item code into the price and description strings for PurchaseInsert,
		// e.g. "coin_70_from_6" gives "70" and "6"; unknown codes return without a server call.
		Debug.Log("androidPurchaseComplete : "+itemCode);

		string itemPrice = string.Empty;
		string description = string.Empty;

		if( itemCode.Equals( "coin_20_from_2") ) {
			itemPrice = "20";
			description = "2";
		} else if( itemCode.Equals( "coin_70_from_6") ) {
			itemPrice = "70";
			description = "6";
		} else if( itemCode.Equals( "coin_140_from_10") ) {
			itemPrice = "140";
			description = "10";
		} else if( itemCode.Equals( "coin_600_from_30") ) {
			itemPrice = "600";
			description = "30";
		} else {
			return;
		}

		JsonRequestHandler.Instance.PurchaseInsert(itemPrice, description, new JsonResponseHandler.delegatePurchaseInsertComplete(jsonPurchaseInsertComplete), new JsonResponseHandler.delegatePurchaseInsertError(jsonPurchaseInsertError));
	}

	void androidConsumeComplete( string itemCode ) {
		Debug.Log("androidConsumeComplete : "+itemCode);

		// A consume result is only logged to the admin log with the coin amount; unknown codes are
		// ignored.
		string itemPrice = string.Empty;

		if( itemCode.Equals( "coin_20_from_2") ) {
			itemPrice = "20";
		} else if( itemCode.Equals( "coin_70_from_6") ) {
			itemPrice = "70";
		} else if( itemCode.Equals( "coin_140_from_10") ) {
			itemPrice = "140";
		} else if( itemCode.Equals( "coin_600_from_30") ) {
			itemPrice = "600";
		} else {
			return;
		}

		AdminLog.Instance.SendLog(LogType.CoinCharge, itemPrice);
	}

	void jsonPurchaseInsertComplete(string price) {
		Debug.Log("jsonPurchaseInsertComplete : "+price);

		// Maps "2", "6", "10" and "30" to 20, 70, 140 and 600 coins; e.g. "6" with coin "100"
		// gives "170", and tempCoin becomes 70. Any other string returns before coin changes.
		int getCoin = 0;

		if( price.Equals("2") ) {
			getCoin = 20;
		} else if( price.Equals("6") ) {
			getCoin = 70;
		} else if( price.Equals("10") ) {
			getCoin = 140;
		} else if( price.Equals("30") ) {
			getCoin = 600;
		} else {
			return;
		}

		tempCoin = getCoin;

		JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin)+getCoin)+"";
		JsonRequestHandler.Instance.UserMoneyUpdate(new JsonResponseHandler.delegateUserMoneyUpdateComplete(jsonUserMoneyUpdateComplete), new JsonResponseHandler.delegateUserMoneyUpdateError(jsonUserMoneyUpdateError));
	}

	void jsonPurchaseInsertError(string message) {
		Debug.Log("jsonPurchaseInsertError ! : "+message);
	}

	/// <summary>
	/// Detaches btClick from each button and empties the list; the clip itself is removed by the
	/// close branch of btClick.
	/// </summary>
	public void clear() {
		foreach( CmyInstButton mBT in btArray ) {
			mBT.clear();
			mBT.mh -= new myHnd(btClick);
		}
		btArray.Clear();
	}

}
