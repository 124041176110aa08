/*
 * Builds the title overlay from a SWF asset, scales it against a 640x1136 design size, wires its
 * currency and board buttons to btClick, and then decides which panel opens first. The page field
 * records which panel is up (0 title, 1 board, 2 store, 3 setup, 4 info, 5 NGUI page), so
 * openStore can close that panel before the store opens. popBack hides the start screen and shows
 * the black backdrop before any panel opens, and closePop reverses it. For Kakao logins it loads
 * game friends and uses the player's leaderboard rank to drive the daily check and rank-change
 * pages.
 */
using System.Collections;
using System.Collections.Generic;
using pumpkin.text;
using pumpkin.display;
using pumpkin.tween;

using UnityEngine;

public class titleOverlayCamera : MovieClipOverlayCameraBehaviour
{
	public Ctitle main;
	public MovieClip overlay;
	MovieClip startBT;	
	MovieClip buyBT;
	MovieClip notice;
	ArrayList btArray;
	TextField bananaTxt;
	TextField moonTxt;
	TextField flowerTxt;
	/// <summary>
	/// Horizontal scale from the 640-pixel design width. It is applied to both axes of the overlay
	/// children so they keep their aspect ratio.
	/// </summary>
	float bi;
	/// <summary>
	/// Vertical scale from the 1136-pixel design height. Here it is applied only to the bg clip,
	/// and it is also passed to every panel.
	/// </summary>
	float biY;

	public Ustart startMC;
	public Uboard boardMC;
	Ustore storeMC;
	Usetup setupMC;
	Uinfo infoMC;
	public TitleNGUIManager titleNGUIManager;
	Upop popMC;

	/// <summary>
	/// Which panel is open. openStore reads it to close that panel first.
	/// </summary>
	int page;
	
	public Stage getStage(){
		return this.stage;
	}


	void Start () {
		if (Manager._instance != null)
		{
			Manager._instance._titleOverlayCamera = this;
		}

		// On a 1080x1920 screen bi is 1.6875 and biY is about 1.690.
		bi = Screen.width/640f;
		biY = Screen.height/1136f;
		if(JsonData.Instance.loginMode == LoginMode.China){
			overlay = new MovieClip("mySWF/common_china.swf:screen");
		}
		else{
			overlay = new MovieClip("mySWF/common.swf:screen");
		}
		stage.addChild(overlay);

		// Every top-level child gets bi on both axes. bg is then stretched vertically by biY so it
		// fills the screen height.
		for(int i=0; i<overlay.numChildren; i++){
			MovieClip movie = (MovieClip)overlay.getChildAt(i);
			movie.scaleY = bi;
			movie.scaleX = bi;
		}
		MovieClip bg = overlay.getChildByName<MovieClip>("bg");
		bg.scaleY = biY;


		myUtil mUtil = new myUtil();
		MovieClip board = overlay.getChildByName<MovieClip>("board");
		// Runs after scaling, so the board's scaled width and height decide its bottom-center
		// position.
		mUtil.setLoca("btCenter",Vector2.zero,board);

		btArray = new ArrayList();
	
		MovieClip stat = overlay.getChildByName<MovieClip>("stat");
		// btClick switches on these ids. The stat buttons 0 to 2 open store tabs, and the board
		// buttons b0 to b4 map to mission, info, exchange, lottery and setup.
		makeBT(stat,"flower",0);
		makeBT(stat,"coin",1);
		makeBT(stat,"banana",2);
	
		makeBT(board,"b0",12);
		makeBT(board,"b1",13);
		makeBT(board,"b2",10);
		makeBT(board,"b3",11);
		makeBT(board,"b4",14);
		
		MovieClip black = overlay.getChildByName<MovieClip>("black");
		Debug.Log(string.Format("Screen Size 1 : {0}, {1}", Screen.width, Screen.height));
		Debug.Log(string.Format("Screen Size 2 : {0}, {1}", black.width, black.height));
		Debug.Log(string.Format("Screen Size 3 : {0}, {1}", Screen.width/black.width, Screen.height/black.height));
		Debug.Log(string.Format("Screen Size 4 : {0}, {1}", (Screen.width/black.width)*2, (Screen.height/black.height)*2));
		// Scaled far beyond the design size and moved to -10,-10 so it covers the whole screen
		// with a margin. At width 640 scaleX is 12. It stays hidden until popBack.
		black.scaleX = (12f * Screen.width / 640f);
		black.scaleY = (22f * Screen.height / 1136f);
		black.x = -10;
		black.y = -10;
		black.visible = false;

		startMC = new Ustart();
		// Each panel gets the stage, this camera and the scale pair. It is built once here and
		// reopened later through initPage.
		startMC.initPage(stage,this,new Vector2(bi,biY));

		page = 0;

		boardMC = new Uboard(stage,this,new Vector2(bi,biY));
		storeMC = new Ustore(stage,this,new Vector2(bi,biY));
		 setupMC = new Usetup(stage,this,null,new Vector2(bi,biY),false);
		infoMC = new Uinfo(stage,this,new Vector2(bi,biY));
		titleNGUIManager.setParent (this);

		//créate pop
		popMC = new Upop(stage,this, new Vector2(bi,biY));


		displayState();

		
		if(JsonData.Instance.loginMode == LoginMode.China)
		{
			
		}
		else if(JsonData.Instance.loginMode == LoginMode.Kakao)
		{
			// Runs asynchronously; the ranking work happens later in onLoadGameFriendsComplete.
			KakaoNativeExtension.Instance.loadGameFriends(onLoadGameFriendsComplete, onLoadGameFriendsError);
		}
		
		// Coming back from a game under Kakao opens the exchange page through the same path as the
		// b2 button, so btClick's guards still apply.
		if(GlobalData.isGameing && JsonData.Instance.loginMode == LoginMode.Kakao)
		{
			btClick(10);
		}


		// The sign-in page opens only when no MainSigin2 exists and siginRewardNum is 0. Setting
		// isOverQiandao keeps it from reopening on later visits to the title during this run.
		if(MainSigin2._instance==null && Manager._instance.pd.siginRewardNum==0 && !GlobalData.isOverQiandao)
		{
			OnMainSigin();
			titleNGUIManager.setMoreBut(false);
			
			GlobalData.isOverQiandao =true;
		}
		else if(!GlobalData.isPlayedGame)
		{
			if(Manager._instance.pd.isXinshouPack==0)
			{
				popBack();
				titleNGUIManager.initPage(Title_Page.Title_Page_XinshouPack);
			}

		}
		else if(GlobalData.isPlayedGame)
		{
			int carrier = Purchase.getCarrier();
			if(GlobalFunction.Instance.isPlayMainSuperworth)
			{
				OnMainSuperworth();
			}
		}
	}

	/// <summary>
	/// Setting isOnMainSigin makes btClick ignore every button tap while it stays true.
	/// </summary>
	private void OnMainSigin()
	{

		popBack();
		GlobalData.isOnMainSigin = true;
		titleNGUIManager.initPage(Title_Page.Title_Page_MainSigin);
	}
	
	private void OnMainSuperworth()
	{
		popBack();
		GlobalFunction.Instance.isPlayMainSuperworth = false;
		titleNGUIManager.initPage(Title_Page.Title_Page_MainSuperworth);
	}

	void onLoadGameFriendsComplete()
	{
		Debug.Log("onLoadGameFriendsComplete");
		// Looks for the leaderboard entry whose userid matches the current user, skipping null
		// entries and stopping at the first match.
		foreach(KeyValuePair<string, KakaoGameFriends.LeaderboardFriend> pair in KakaoGameFriends.Instance.leaderboardFriends) 
		{
			KakaoGameFriends.LeaderboardFriend leaderboardFriend = pair.Value;
			
			if (leaderboardFriend == null) continue;
			
			Debug.Log(string.Format("Name:{0} / NickName:{1} / Rank:{2} / seasonScore:{3} / LastMessageSentAt:{4} / isBlock:{5}", 
			                        leaderboardFriend.nickname,
			                        leaderboardFriend.friendNickName, 
			                        leaderboardFriend.rank.ToString(), 
			                        leaderboardFriend.seasonScore.ToString(), 
			                        leaderboardFriend.lastMessageSentAt.ToString(),
			                        (leaderboardFriend.messageBlocked == true) ? "YES" : "NO"));

			if(leaderboardFriend.userid == KakaoGameUserInfo.Instance.user_id)
			{
				// The first pass stores the rank as a baseline. Later passes compare against that
				// baseline.
				if(JsonData.Instance.isDailyCheck)
				{
					JsonData.Instance.tempMyRanking = leaderboardFriend.rank;
					JsonData.Instance.isDailyCheck = false;
					
					Debug.Log("tempMyRanking : "+JsonData.Instance.tempMyRanking);
					
					// Runs at most once per calendar day, because the date is compared as
					// yyyy/MM/dd text.
					if(!JsonData.Instance.dailyDate.Equals(@System.DateTime.Now.ToString(@"yyyy/MM/dd")))
					{
						// Wraps the streak. If the array has 7 slots and dailyCount is 7, the
						// count resets to 0, every slot goes back to DAILYCHECK_ING, and the
						// increment below makes it 1.
						if(JsonData.Instance.dailyCount == GlobalData.dailyCheckIsComplete.Length)
						{
							JsonData.Instance.dailyCount = 0;
							for(int i=0; i<GlobalData.dailyCheckIsComplete.Length; i++)
							{
								GlobalData.dailyCheckIsComplete[i] = GlobalData.DAILYCHECK_ING;
							}
						}
						JsonData.Instance.dailyCount++;
						JsonData.Instance.dailyDate = @System.DateTime.Now.ToString(@"yyyy/MM/dd");
						// The daily check view opens only after this update succeeds. On failure
						// the result is only logged.
						UserUpdate.Instance.userUpdateForKakao(0, userUpdateSuccessForKakao, userUpdateFailForKakao);
					}
				}else{
					Debug.Log(string.Format("Ranking Check {0} : {1}", JsonData.Instance.tempMyRanking, leaderboardFriend.rank));
					// A lower rank number is a better place. A stored 5 and a new 3 show the
					// rank-change view. The stored value is updated either way.
					if(JsonData.Instance.tempMyRanking > leaderboardFriend.rank)
					{
                        JsonData.Instance.tempMyRanking = leaderboardFriend.rank;
						showRankChangeView();
					}
					else{
                        JsonData.Instance.tempMyRanking = leaderboardFriend.rank;
					}
				}
				break;
			}
		}
	}
	private void onLoadGameFriendsError(string status, string message)
	{
		Debug.Log("onLoadGameFriendsError! status : "+status+", message : "+message);
	}

	void userUpdateSuccessForKakao()
	{
		Debug.Log("userUpdateSuccessForKakao Success!");
		showDailyCheckView();
	}
	
	void userUpdateFailForKakao(string message)
	{
		Debug.Log("Logout userUpdateFailForKakao! "+message);
	}
	
	/// <summary>
	/// Sets page 5 so a later openStore closes this page through closeBtnPressed.
	/// </summary>
	void showDailyCheckView()
	{
		page=5;
		
		popBack();
		titleNGUIManager.initPage(Title_Page.Title_Page_DailyCheck);
		GlobalData.isOnMainSigin = titleNGUIManager.MainSigin.activeSelf;
	}
	
	void showRankChangeView()
	{
		titleNGUIManager.closeBtnPressed();
		page=5;
		
		popBack();
		titleNGUIManager.initPage(Title_Page.Title_Page_PassRank);
	}

	/// <summary>
	/// Wraps the named child as a button, subscribes btClick, and keeps the button in btArray so
	/// clear can unsubscribe it.
	/// </summary>
	void makeBT(MovieClip _parent,string _name,int _id)
	{
		MovieClip mc = _parent.getChildByName<MovieClip>(_name);
		CmyInstButton bu = new CmyInstButton(mc);
		bu.id = _id;	
		bu.mh += new myHnd(btClick);
		btArray.Add(bu);

	}

	public void makePop()
	{
		popMC.initPage();
	}

	/// <summary>
	/// Taps are dropped while a shop or unlock dialog, an alert or the sign-in page is showing.
	/// Guest players get an alert instead. Only after these checks is the More button hidden.
	/// </summary>
	public void btClick(int id){
		
		if(GlobalData.isOnShopbuydialog == true)
		{
			print("AAAAAAAAAAAAAAAA");
			return;
		}
		
		if(GlobalData.isOnUnlockbuydialog == true)
		{
			print("AAAAAAAAAAAAAAAA");
			return;
		}
		
		if(GlobalData.IS_ALERTVIEW_SHOW == true)
		{
			print("AAAAAAAAAAAAAAAA");
			return;
		}
		
		if(GlobalData.isOnMainSigin == true)
		{
			print("AAAAAAAAAAAAAAAA");
			return;
		}
		
		if(JsonData.Instance.loginMode == LoginMode.Guest)
		{
			print("AAAAAAAAAAAAAAAA");
			GameObject alertViewObj = GlobalFunction.Instance.findAlertView();
			alertViewObj.GetComponent<AlertView>().showAlertView(AlertViewStyle.Guest_DontUse, alertViewClickButtonIndex);
			
			return;
		}

		titleNGUIManager.setMoreBut(false);
		
		// Stat ids map to store tabs (0 to 0, 1 to 2, 2 to 1). They are ignored while either
		// RoleLibao panel exists.
		if(id==0)
		{
			if(RoleLibao1._instance!=null || RoleLibao2._instance!=null)
			{
				return;
			}
			openStore(0);
		}
		else if(id==1)
		{
			if(RoleLibao1._instance!=null || RoleLibao2._instance!=null)
			{
				return;
			}
			openStore(2);
		}
		else if(id==2)
		{
			if(RoleLibao1._instance!=null || RoleLibao2._instance!=null)
			{
				return;
			}
			openStore(1);
		}
		else if(id==10)
		{
			page = 5;
			
			popBack();
			titleNGUIManager.initPage(Title_Page.Title_Page_MainExchange);
		}
		else if(id==11)
		{
			page=5;
			
			popBack();
			titleNGUIManager.initPage(Title_Page.Title_Page_MainLottery);
		}
		else if(id == 12)
		{
			page = 5;
			
			popBack();
			titleNGUIManager.initPage(Title_Page.Title_Page_Mission);
		}
		else if(id==13){
			page=4;

			popBack();
			infoMC.initPage();

		}
		else if(id==14){
			page=3;
			
			popBack();
			setupMC.initPage();
		}
	}
	
	public void onMainAbout()
	{
		page=5;
		
		popBack();
		titleNGUIManager.initPage(Title_Page.Title_Page_MainAbout);
	}
	
	/// <summary>
	/// Returns true when either the nickname or the profile image URL is non-null. China mode, or
	/// both values null, shows an alert and returns false.
	/// </summary>
	private bool checkKakaoAuth()
	{
		if(JsonData.Instance.loginMode == LoginMode.China)
		{
			GameObject alertViewObj = GlobalFunction.Instance.findAlertView();
			alertViewObj.GetComponent<AlertView>().showAlertView(AlertViewStyle.Not_Supported_China, alertViewClickButtonIndex);
			return false;
		}
		Debug.Log("user_id : "+KakaoGameUserInfo.Instance.user_id);
		Debug.Log("nickname : "+KakaoGameUserInfo.Instance.nickname);
		Debug.Log("profile_image_url : "+KakaoGameUserInfo.Instance.profile_image_url);

		if(KakaoGameUserInfo.Instance.nickname == null && KakaoGameUserInfo.Instance.profile_image_url == null)
		{
		}
		else
		{
			return true;
		}
		GameObject alertViewObj2 = GlobalFunction.Instance.findAlertView();
		alertViewObj2.GetComponent<AlertView>().showAlertView(AlertViewStyle.Kakao_Withdraw, alertViewClickButtonIndex);
		return false;
	}

	public void popBack(){
		startMC.setVisible(false);
		MovieClip black = overlay.getChildByName<MovieClip>("black");
		black.visible  = true;
	}

	/// <summary>
	/// Closes whatever page says is open; page 0 and page 2 need no close. It then marks the store
	/// as open.
	/// </summary>
	public void openStore(int num){

		if(page==1){
			boardMC.close();
		}else if(page==3){
			setupMC.btClick(-1);
		}else if(page==4){
			infoMC.btClick(-1);
		}
		else if(page==5)
		{
			titleNGUIManager.closeBtnPressed();
		}


		page=2;
		popBack();
		storeMC.initPage(num);
	}

	public void changeChar(int num){
		page=1;
		popBack();
		boardMC.initPage(num);
	}
	/// <summary>
	/// Leaves the panel in place while a shop or unlock dialog is open. Otherwise it restores the
	/// title: page 0, the current character, the start screen and a hidden backdrop.
	/// </summary>
	public void closePop(){
		
		if(GlobalData.isOnShopbuydialog == true)
		{
			return;
		}
		
		if(GlobalData.isOnUnlockbuydialog == true)
		{
			return;
		}
		titleNGUIManager.setMoreBut(true);
		page=0;
		startMC.displayChar(JsonData.Instance.curCharacterIntValue);
		startMC.setVisible(true);
		MovieClip black = overlay.getChildByName<MovieClip>("black");
		black.visible  = false;

	}

	/// <summary>
	/// Ignores id and always goes to the character store.
	/// </summary>
	public void buyClick(int id){
		main.goCharStore();
	}

	/// <summary>
	/// Reads each total from the txt field inside the stat clip's flower, coin and banana children.
	/// Any mode other than Kakao or China shows fixed 5, 0 and 0.
	/// </summary>
	public void displayState(){
		MovieClip stat = overlay.getChildByName<MovieClip>("stat");
		MovieClip flower = stat.getChildByName<MovieClip>("flower");
		TextField flower_txt = flower.getChildByName<TextField>("txt");
		MovieClip coin = stat.getChildByName<MovieClip>("coin");
		TextField coin_txt = coin.getChildByName<TextField>("txt");
		MovieClip banana = stat.getChildByName<MovieClip>("banana");
		TextField banana_txt = banana.getChildByName<TextField>("txt");

		if(JsonData.Instance.loginMode == LoginMode.Kakao)
		{
			flower_txt.text = JsonData.Instance.flower;
			coin_txt.text = JsonData.Instance.coin;
			banana_txt.text = JsonData.Instance.banana;
			
		}
		else if(JsonData.Instance.loginMode == LoginMode.China)
		{
			JsonData.Instance.flower = JsonData.Instance.flower;
			flower_txt.text = JsonData.Instance.flower;
			coin_txt.text = JsonData.Instance.coin;
			banana_txt.text = JsonData.Instance.banana;
		}
		else
		{
			flower_txt.text = "5";
			coin_txt.text = "0";
			banana_txt.text = "0";
		}
		
	}

	/// <summary>
	/// Removing a new myHnd(btClick) works because delegates that share a target and method compare
	/// equal.
	/// </summary>
	public void clear(){
		foreach(CmyInstButton bu in btArray)
		{
			bu.clear();
			bu.mh -= new myHnd(btClick);
		}
	}
	public void removeUI()
	{
		stage.removeChild(overlay);
	}

	/// <summary>
	/// Unsubscribes the buttons and calls main.OnDisable before the mapTool2 scene loads.
	/// </summary>
	public void startEdit(int id){
		this.clear();
		main.OnDisable();
		Application.LoadLevel("mapTool2");
	}

	/// <summary>
	/// Only logs the alert style and the button index pressed.
	/// </summary>
	private void alertViewClickButtonIndex(AlertView alertView){
		
		Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
	}
}
