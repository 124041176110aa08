/*
 * Runs the in-game HUD and the end-of-run result flow on an SWF overlay stage. initUI loads the
 * HUD clip and caches its gauge, counters and pause button, and the other display methods depend
 * on the fields it sets. Timed effects such as tutorials, item icons and the fever banner are
 * added to the stage and removed later by coroutines. Pausing sets Time.timeScale to 0 and opens
 * an NGUI panel with resume, setup and home buttons. disPlayResult(true) runs startResult, which
 * computes bonuses, updates stored records and then either saves locally or starts a chain of
 * remote callbacks that ends with UserUpdatePlayTime.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using pumpkin.swf;
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;



public class myOverlayCamera : MovieClipOverlayCameraBehaviour {
	/// <summary>
	/// Root HUD clip. disPlayResult(true) hides it, and disPlayResult(false), startGame and
	/// overlayVisble show it again.
	/// </summary>
	public MovieClip overlay;
	public float fadeAfter = 0f;
	public bool displayAtTop = true;	
	public string title = String.Empty;
	public Cmain main;
	private MovieClip gaugeBox;
	private MovieClip gBox,rBox;
	private TextField timeTxt,bananaTxt,disTxt;
	/// <summary>
	/// Clip rectangle for the gauge fill. It starts 530 wide and 50 tall, and displayGauge rescales
	/// its width on each call.
	/// </summary>
	private Rect myRect;
	/// <summary>
	/// Buttons whose listeners clearEvent detaches. In this code only the result screen's home
	/// button is added.
	/// </summary>
	private ArrayList btArray;
	private myUtil mu;
	private Usetup setupMC;
	/// <summary>
	/// Keeps pauseClick from opening a second panel while one is already open. resumeClick and
	/// goHome clear it.
	/// </summary>
	private bool isPause;
	public Transform NGUIParent;

	private CmyInstButton myResumeBT,myhomeBT,mysetBT;

	private MovieClip timeOver;
	public MovieClip resOverlay;
	private MovieClip startBT, buyBT;
	private MovieClip notice;
	private MovieClip result_banana;
	private MovieClip result_score;

	private TextField scoreTxt;
	private TextField curBananaTxt;
	/// <summary>
	/// Bananas earned in the run, base plus bonus, set by startResult. It is added to the stored
	/// balance at once in China mode, or later in onGameUserInfoComplete.
	/// </summary>
	private int tempBanana;

	/// <summary>
	/// curScore is the count-up value that proc_score moves toward TOTAL_PLAY_SCORE. It starts from
	/// the field default of 0.
	/// </summary>
	private int curScore, curBanana;

	public void initUI(){
		mu = new myUtil();
		btArray = new ArrayList();
		
		float sX = Screen.width/800.0f*1.1f;
		float sY = Screen.height/1200.0f;
		if( Screen.width > Screen.height ){
			sX=1;
			sY=1;
		}

		myRect = new Rect(0,0,530,50.0f);

		// China login mode loads a different SWF that has the same "screen" symbol, so the child
		// lookups below work on either one.
		if (JsonData.Instance.loginMode == LoginMode.China){
			overlay = new MovieClip("mySWF/gameUI_china.swf:screen");
		}else{
			overlay = new MovieClip("mySWF/gameUI.swf:screen");
		}

		// Scales a 640-wide design to the screen width. For example, a 1080 px screen gives a
		// factor of 1.6875.
		overlay.scaleY = overlay.scaleX = Screen.width / 640.0f;
		
		stage.addChild(overlay);

		
		gBox = (MovieClip)overlay.getChildByName("gaugeMC");
		timeTxt = (TextField)gBox.getChildByName("txt");
		
		rBox = (MovieClip)gBox.getChildByName("cBox");
		// Frame 2 is the gauge's normal look. displayGauge switches to frame 1 when the fill is
		// short.
		rBox.gotoAndStop(2);
		rBox.clipRect = myRect;
		
		bananaTxt = (TextField)overlay.getChildByName("bcnt");
    disTxt = (TextField)overlay.getChildByName("dis");
		MovieClip btBox = (MovieClip)overlay.getChildByName("pauseBT");
		// The id sent to pauseClick is the button's default id, 0.
		CmyInstButton go_pause = new CmyInstButton(btBox);
		go_pause.mh += pauseClick;

	}

	/// <summary>
	/// Tutorial numbers below 4 are centred at 40% of the screen height and removed after 2
	/// seconds. Number 4 and above is placed at the origin and removed after 5 seconds.
	/// </summary>
	public void dspTutorial(int num){
		float sX = Screen.width/800.0f;
		MovieClip tutoMC = new MovieClip("mySWF/tutorial.swf:tuto_"+num);
		tutoMC.name = "tut";
		tutoMC.scaleX = tutoMC.scaleY = sX;
		if(num<4){
			tutoMC.x = Screen.width/2;
			tutoMC.y = Screen.height*0.4f;
			StartCoroutine(removeTut(2,tutoMC));
		}else{
			tutoMC.x = 0;
			tutoMC.y = 0;
			StartCoroutine(removeTut(5,tutoMC));
		}
		stage.addChild(tutoMC);
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so while the game is paused (timeScale 0) this removal
	/// and the other timed removals wait too.
	/// </summary>
	public IEnumerator removeTut(float wTime,MovieClip tMC){
		yield return new UnityEngine.WaitForSeconds(wTime);
		
		stage.removeChild(tMC);
	}

	public void displayFeverCnt(int num){
		TextField fTxt = (TextField)overlay.getChildByName("fcnt");
		fTxt.text = num.ToString();
	}

	/// <summary>
	/// Plays the icon named item_num and removes it one second before _time ends. If no icon has
	/// that name, the call does nothing.
	/// </summary>
	public void itemPlay(int num, float _time){
		Debug.Log("num:"+num);
		MovieClip itemBT = (MovieClip)overlay.getChildByName("item_"+num);
		if(itemBT!=null){
			itemBT.play();
			StartCoroutine(removeItem(_time-1,itemBT));
		}
		
	}

	public IEnumerator removeItem(float wTime,MovieClip tMC){
		yield return new UnityEngine.WaitForSeconds(wTime);
		overlay.removeChild(tMC);
		displayLoca();
	}

	/// <summary>
	/// Adds one icon for each index whose itemUse count is positive. Each is named item_i so
	/// itemPlay and displayLoca can find it by name. All icons start at the screen middle, and
	/// displayLoca then spreads them out.
	/// </summary>
	public void displayItems(){
		int[] items= main.itemUse;
		for(int i=0;i<items.Length;i++){
			if( items[i]>0){
				MovieClip itemIcon = new MovieClip("mySWF/gameUI_china.swf:item_"+i);
				itemIcon.x = Screen.width/2;
				itemIcon.y = 89;
				itemIcon.name = "item_"+i;
				itemIcon.gotoAndStop(1);;
				overlay.addChild(itemIcon);
			}
		}
		displayLoca();
	}
	/// <summary>
	/// Centres the item icons around x = 250, each 74 wide with a 10 gap. For example, three icons
	/// span 74*3 + 10*2 = 242, so tX = 250 - 121 = 129 and the icons sit at 129, 213 and 297. The
	/// count comes from itemUse, while placement skips icons that removeItem has already taken
	/// away.
	/// </summary>
	public void displayLoca(){
		int[] items= main.itemUse;
		int itemCnt=0;
		float sX = 74;
		float lX = 10;
		float tX;
		for(int i=0;i<items.Length;i++){
			if( items[i]>0){
				itemCnt++;
			}
		}
		tX = 250 - ((sX*itemCnt)+(lX*(itemCnt-1)))/2;
		
		int nItem=0;
		for(int i=0;i<items.Length;i++){
			if( items[i]>0){
				MovieClip item = (MovieClip)overlay.getChildByName("item_"+i);
				if(item!=null){
					item.x = tX+(sX*nItem)+lX*nItem;
					nItem++;
				}
			}
		}
	}

	private void makePause()
	{
		// The panel is only created when no MainFristResurrection instance exists. Otherwise the
		// game stays at timeScale 0 with isPause set.
		if( MainFristResurrection._instance == null ){
			Transform pause = (Transform)Instantiate(Manager._instance.uimanager.MainPause);
			pause.parent = NGUIParent;
			pause.localScale = new Vector3(1,1,1);
			pause.localPosition = new Vector3(0,0,-1);
			pause.name = "MainPause";
			
			MainPause pauseUI = pause.GetComponent<MainPause>();
			//点击回到主界面
			UIEventListener.Get(pauseUI.But_main.gameObject).onClick = goHome;
			//点击继续游戏
			UIEventListener.Get(pauseUI.But_continue.gameObject).onClick = resumeClick;
			//点击设置
			UIEventListener.Get(pauseUI.But_Setup.gameObject).onClick = OnSetup;

		}
	}

	//继续游戏
	public void resumeClick( GameObject obj )
	{
		// Closes the pause panel, restores normal time and lets pauseClick work again.
		if (MainPause._instance != null){
			MainPause._instance.Close();
		}
		Time.timeScale = 1;
		isPause = false;
	}

	
	//暂停点击设置
	private void OnSetup( GameObject obj )
	{
		if (MainPause._instance != null){
			MainPause._instance.Close();
		}
		// Opens the setup page scaled against a 640x1136 design. timeScale stays 0 and isPause
		// stays true here.
		setupMC = new Usetup(this.stage,null,this,new Vector2(Screen.width/640.0f,Screen.height/1136.0f),true);
		setupMC.initPage();
	}


	public void makeGameUI(){
	}
	public void disPlayResult(bool res){
		if(res){
			overlay.visible = false;
			startResult();
		}else{
			overlay.visible = true;
		}
	}
	
	public void pauseClick(int id){
		if( !isPause ){
			isPause = true;
			// Freezing timeScale stops physics and every WaitForSeconds coroutine until
			// resumeClick sets it back to 1.
			Time.timeScale = 0;
			makePause();
		}
	}

	
	public void displayStats(){
		bananaTxt.text = main.bananaCnt.ToString();
	}

	public void displayGauge(int sec,float num){
		// Returns early while main has no live character, because the distance check below reads
		// its transform.
		if(!main.myChar){return;}
		timeTxt.text = sec.ToString();
		float dis = 0;
		// Distance shows 0 until the character has moved past z = 0.
		if(main.myChar.transform.position.z > 0F)
		{
			dis = main.distance;
		}
		disTxt.text = dis.ToString();
		// num is the remaining fraction of the gauge. For example, num 0.25 gives a width of
		// 132.5, which is below 159 (30% of 530), so frame 1 is shown.
		myRect.width = 530*num;
		if(myRect.width<159){
			rBox.gotoAndStop(1);
		}else{
			rBox.gotoAndStop(2);
		}
		rBox.clipRect = myRect;
		
	}
	/// <summary>
	/// Runs three timers on one clip: it stops at 1 s, plays from frame 100 at time-1, and is
	/// removed at time-0.5. For time 5 that means stop at 1, play at 4, remove at 4.5.
	/// </summary>
	public void displayFever(float time){
		MovieClip feverMC = new MovieClip("myswf/gameUI_china.swf:fever");
		
		feverMC.scaleX = feverMC.scaleY = 0.7f;
		feverMC.x = 320;
		feverMC.y = -125;
		overlay.addChild(feverMC);
		StartCoroutine(stopFever(1,feverMC));
		StartCoroutine(playFever(time-1,feverMC));
		StartCoroutine(removeFever(time-0.5f,feverMC));
	}
	public IEnumerator stopFever(float wTime,MovieClip tMC){
		
		yield return new UnityEngine.WaitForSeconds(wTime);
		
		tMC.stop();
	}
	public IEnumerator playFever(float wTime,MovieClip tMC){
		yield return new UnityEngine.WaitForSeconds(wTime);
		
		tMC.gotoAndPlay(100);
	}
	public IEnumerator removeFever(float wTime,MovieClip tMC){
		yield return new UnityEngine.WaitForSeconds(wTime);
		
		overlay.removeChild(tMC);
	}
	
	/// <summary>
	/// Kept in the timeOver field so startResult can take it off the stage. _onTimeOverAni freezes
	/// it once it reaches frame 10.
	/// </summary>
	public void displayTimeOver(){
		timeOver = new MovieClip("myswf/gameUI_china.swf:timeOverAni");
		
		stage.addChild(timeOver);
		
		float sX = Screen.width/800.0f;
		timeOver.scaleX = timeOver.scaleY = sX*1.2f;
		mu.setLoca("center",Vector2.zero,timeOver);
		
		timeOver.addEventListener(CEvent.ENTER_FRAME,_onTimeOverAni);
	}
	
	private void _onTimeOverAni(CEvent evt){
		MovieClip timeOver = (MovieClip)evt.currentTarget;
		int cFrame = timeOver.currentFrame;
		if(cFrame>=10){
			timeOver.stop();
		}
	}

	private void startResult(){
		float sX = Screen.width / 640.0f;
		float sY = Screen.height / 1140.0f;

		// Expects displayTimeOver to have run first, since it removes that clip.
		stage.removeChild(timeOver);
		MovieClip blank = new MovieClip("mySWF/common_china.swf:blank");
		// Screen.width/64 is integer division before the 1.2f multiply. For example, 1080/64 = 16
		// gives a scale of 19.2.
		blank.scaleX = Screen.width / 64*1.2f;
		blank.scaleY = Screen.height / 64*1.2f;
		float m = 10*sX*-1;
		blank.y =  m;
		blank.x = m;
		blank.alpha = 0.6f;
		
		resOverlay = new MovieClip("mySWF/common_china.swf:m_result");
		// Uses the smaller of the width and height ratios so the 640x1140 layout fits, and centres
		// it horizontally.
		float con = Mathf.Min(sX,sY);
		resOverlay.scaleY = resOverlay.scaleX = con;
		resOverlay.x = Mathf.Abs((Screen.width- 640*con)/2);
		resOverlay.y = (Screen.height - 958*sY)/2;

		TextField t0 = (TextField)resOverlay.getChildByName("t0");
		t0.text = main.distance.ToString();

		int pers=0;

		// If several owned items match the current character, the last match sets pers. If none
		// match, pers stays 0 and the level bonus is zero. int.Parse throws when level1 is not
		// numeric.
		for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++) 
		{
			JsonData.Item item = JsonData.Instance.arrayHaveCharacter[i];
			if (item == null)
				continue;

			if( JsonData.Instance.curCharacter.Equals(item.itemCode) )
				pers = int.Parse(item.level1);
		}

		int avgPer = pers*5;

		TextField t1 = (TextField)resOverlay.getChildByName("t1");
		// Each level adds 5%. Example: level 4 gives 20%; with 57 bananas that is floor(11.4) =
		// 11. Item slot 3 adds floor(17.1) = 17, and character 3 or 4 adds floor(5.7) = 5. That
		// makes bonusB 33, tempBanana 90, and the text "90(+33)".
		int bonusB = Mathf.FloorToInt(main.bananaCnt*(avgPer/100.0f));

		// Reads index 3, so itemUse must have at least four entries.
		if(main.itemUse[3]==1){
			bonusB += Mathf.FloorToInt(main.bananaCnt*0.3f);
		}

		if(JsonData.Instance.curCharacterIntValue == 3 || JsonData.Instance.curCharacterIntValue == 4){
			bonusB += Mathf.FloorToInt(main.bananaCnt*0.1f);
		}

		tempBanana = bonusB+main.bananaCnt;
		t1.text = tempBanana
			.ToString()+"(+"+bonusB+")";

		TextField t2 = (TextField)resOverlay.getChildByName("t2");
		int bonus = 0;

		// Characters 1 and 2 add 10% of the score, rounded down. TOTAL_PLAY_SCORE is the score
		// plus this bonus.
		if(JsonData.Instance.curCharacterIntValue == 1 || JsonData.Instance.curCharacterIntValue == 2){
			bonus += Mathf.FloorToInt(main.score * 0.1f);
		}

		t2.text = bonus.ToString();

		TextField t3 = (TextField)resOverlay.getChildByName("t3");

		t3.text = main.score.ToString();
		GlobalData.TOTAL_PLAY_SCORE = main.score+bonus;
		scoreTxt = (TextField)resOverlay.getChildByName("score");

		scoreTxt.text = "0";

		myhomeBT = new CmyInstButton((MovieClip)resOverlay.getChildByName("homeBT"));
		myhomeBT.mh += gotoHome;
		btArray.Add(myhomeBT);
		
		resOverlay.addEventListener(CEvent.ENTER_FRAME, proc_score);

		// High score and best distance only go up. The total and weekly distances always add this
		// run.
		if( main.score > JsonData.Instance.highScore )
			JsonData.Instance.highScore = main.score;

		if( main.distance > JsonData.Instance.highDis )
			JsonData.Instance.highDis = main.distance;

		JsonData.Instance.totalDis += main.distance;

		JsonData.Instance.weeklyDis += main.distance;

		// Play time is measured in seconds from startTime and printed as m:ss.
		GlobalFunction.Instance.playTime = GlobalFunction.Instance.ConvertToTimestamp(DateTime.Now) - GlobalFunction.Instance.ConvertToTimestamp(GlobalFunction.Instance.startTime);
		print("playTime : "+string.Format("{0}:{1:00}",(int)GlobalFunction.Instance.playTime/60,(int)GlobalFunction.Instance.playTime%60));

		byte[] publicData = KakaoGameUserInfo.Instance.publicData;
		byte[] privateData = Encoding.UTF8.GetBytes(UserUpdate.Instance.getPrivateData()); 

		// In Kakao mode the banana balance is updated only after the remote calls succeed. In
		// China mode it is added and saved at once. Any other mode changes neither.
		if (JsonData.Instance.loginMode == LoginMode.Kakao){
			KakaoNativeExtension.Instance.updateResult("DEFAULT", GlobalData.TOTAL_PLAY_SCORE, 0, publicData, privateData, onUpdateResultComplete, onUpdateResultError);
		}
		else if (JsonData.Instance.loginMode == LoginMode.China){
			JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana)+tempBanana).ToString();
			PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		}

		Transform settle = (Transform)Instantiate(Manager._instance.uimanager.MainSettle);
		settle.parent = NGUIParent;
		settle.localScale = new Vector3(1,1,1);
		settle.localPosition = new Vector3(0,0,-1);
		settle.name = "MainSettle";
		
		MainSettle settleUI = settle.GetComponent<MainSettle>();
		// The settle panel's Return button sets the return flag and goes home. Again spends a
		// flower and reloads the game scene.
		UIEventListener.Get(settleUI.But_Return.gameObject).onClick = returnHome;
		UIEventListener.Get(settleUI.But_Again.gameObject).onClick = PlayGameAagain;

		settleUI.SetResultInfo(this.main.distance, tempBanana, bonusB, bonus, this.main.score, GlobalData.TOTAL_PLAY_SCORE);
		settleUI.PlayResult();
	}

	private void PlayGameAagain( GameObject obj )
	{
		// A replay costs one flower. With none left, it goes home instead, and nothing is saved.
		if(int.Parse(JsonData.Instance.flower) > 0)
		{
			JsonData.Instance.totalPlay++;
			JsonData.Instance.flower = (int.Parse(JsonData.Instance.flower)-1).ToString();
		}
		else
		{
			returnHome(null);
			return;
		}
		
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		
		// Listeners are detached and time is restored before the scene load starts.
		clearEvent();
		Time.timeScale = 1;
		StartCoroutine("waitAndLoad");
	}

	private IEnumerator waitAndLoad(){
		// Waits one frame so the load starts after the click handler has returned.
		yield return null;

		UnityEngine.Application.LoadLevelAsync(GlobalData.SCEN_NAME_DOONGDOONG);
	}

	private void proc_score(CEvent e){
		int tScore = GlobalData.TOTAL_PLAY_SCORE;
		print("mscore**** "+tScore);
		// The step is a twentieth of the total, so the count-up takes about 20 frames. For
		// example, 1000 gives a step of 50, while totals of 20 or less count up by 1.
		int spd1 = 1;
		if(tScore > 20){
			spd1 = Mathf.RoundToInt(tScore/20);
		}

		if(curScore<tScore){
			curScore+=spd1;
			scoreTxt.text = curScore.ToString();
		}else{
			// The final frame writes the exact total and removes this listener.
			scoreTxt.text = tScore.ToString();
			resOverlay.removeEventListener(CEvent.ENTER_FRAME, proc_score);
		}
		print("scoreTxt**** "+scoreTxt.text);
	}

	private void bananaCharge(int id){
		resOverlay.visible = false;
	}
	
	/// <summary>
	/// Detaches the result buttons, removes the result clip, asks main to reload and shows the HUD
	/// again.
	/// </summary>
	private void startGame(int id){
		clearEvent();
		stage.removeChild(resOverlay);
		main.openLoader();
		overlay.visible = true;
	}
	private void openStore(int id){
		resOverlay.visible = false;
	}

	private void clearEvent(){
		// The list is not emptied, so a later call removes the same listeners again.
		foreach (CmyInstButton item in btArray)
		{
			item.clear();
		}
	}

	/// <summary>
	/// Home from the pause panel. It also closes the panel and clears isPause, while timeScale is
	/// left as it was.
	/// </summary>
	private void goHome(GameObject obj)
	{
		if (MainPause._instance != null){
			MainPause._instance.Close();
		}

		main.clearGame();
		main.exit(true);
		clearEvent();
		isPause = false;
	}


	private void returnHome( GameObject obj )
	{
		GlobalFunction.Instance.isPlayMainSuperworth = true;
		gotoHome(0);
	}

	/// <summary>
	/// Home from the result screen. It does not touch isPause or timeScale.
	/// </summary>
	private void gotoHome(int id){
		main.clearGame();
		main.exit(true);
		clearEvent();
	}
	
	private void tempClick(int id){
	}

	public void overlayVisble(){
		overlay.visible = true;
	}
		


	/// <summary>
	/// The first callback in the chain fetches fresh user info. Each error handler only logs, which
	/// ends the chain at that step.
	/// </summary>
	private void onUpdateResultComplete()
	{
		Debug.Log("onUpdateResultComplete");
		
		KakaoNativeExtension.Instance.loadGameUserInfo(onGameUserInfoComplete, onGameUserInfoError);
	}

	private void onUpdateResultError(string status, string message)
	{
		Debug.Log("onUpdateResultError ! : \n" + status + ", " + message);
	}


	private void onGameUserInfoComplete()
	{
		Debug.Log("onGameUserInfoComplete");
		string log = string.Empty;
		string user_id = KakaoGameUserInfo.Instance.user_id;
		string nickname = KakaoGameUserInfo.Instance.nickname;
		string profile_image_url = KakaoGameUserInfo.Instance.profile_image_url;
		string message_blocked = KakaoGameUserInfo.Instance.message_blocked ? "true" : "false";
		string exp = KakaoGameUserInfo.Instance.exp.ToString();
		string heart = KakaoGameUserInfo.Instance.heart.ToString();
		string heart_regen_starts_at = KakaoGameUserInfo.Instance.heart_regen_starts_at.ToString();
		string publicData = KakaoGameUserInfo.Instance.publicData == null ? null : Encoding.UTF8.GetString(KakaoGameUserInfo.Instance.publicData);
		string privateData = KakaoGameUserInfo.Instance.privateData == null ? null : Encoding.UTF8.GetString(KakaoGameUserInfo.Instance.privateData);
		string message_count = KakaoGameUserInfo.Instance.message_count.ToString();


		// Each field is logged only when it is non-empty. The values converted with ToString are
		// never null, so for them only the length check matters.
		if (user_id != null && user_id.Length > 0) {
			log += "user_id : ";
			log += user_id;
			log += "\n";
		}
		
		if (nickname != null && nickname.Length > 0) {
			log += "nickname : ";
			log += nickname;
			log += "\n";
		}
		
		if (profile_image_url != null && profile_image_url.Length > 0) {
			log += "profile_image_url : ";
			log += profile_image_url;
			log += "\n";
		}
		
		if (exp != null && exp.Length > 0) {
			log += "exp : ";
			log += exp;
			log += "\n";
		}
		
		if (heart != null && heart.Length > 0) {
			log += "heart : ";
			log += heart;
			log += "\n";
		}
		
		if (message_blocked != null && message_blocked.Length > 0) {
			log += "message_blocked : ";
			log += message_blocked;
			log += "\n";
		}
		
		if (heart_regen_starts_at != null && heart_regen_starts_at.Length > 0) {
			log += "heart_regen_starts_at : ";
			log += heart_regen_starts_at;
			log += "\n";
		}
		
		if (publicData != null && publicData.Length > 0) {
			log += "publicData : ";
			log += publicData;
			log += "\n";
		}
		if (privateData != null && privateData.Length > 0) {
			log += "privateData : ";
			log += privateData;
			log += "\n";
		}
        if (message_count != null && message_count.Length > 0)
        {
            log += "message_count : ";
            log += message_count;
            log += "\n";
        }
			
		// Applies the fetched private data, then adds this run's bananas. int.Parse throws if the
		// stored balance is not an integer string.
		UserUpdate.Instance.setPrivateDataToSingleTonData(privateData);
		JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana)+tempBanana).ToString();
		Debug.Log("UserInfoUpdate : \n" + log);

		JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
	}
	
	private void onGameUserInfoError(string status, string message)
	{
		Debug.Log("onGameUserInfoError ! : \n" + status + ", " + message);
	}

	/// <summary>
	/// The next step sends the play time update.
	/// </summary>
	private void jsonUserMoneyUpdateComplete()
	{
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		print (" zhe li you  zeng jia de xiang jia?????? ==== "+tempBanana);
		JsonRequestHandler.Instance.UserUpdatePlayTime(jsonUserUpdatePlayTimeComplete, jsonUserUpdatePlayTimeError);
	}
	
	private void jsonUserMoneyUpdateError(string message)
	{
		Debug.Log("jsonUserMoneyUpdateError Error! : " + message);
	}
	
	private void jsonUserUpdatePlayTimeComplete()
	{
		Debug.Log("jsonUserUpdatePlayTimeComplete Success!");
	}
	
	private void jsonUserUpdatePlayTimeError(string message)
	{
		Debug.Log("jsonUserUpdatePlayTimeError Error! : " + message);
	}

}

/// <summary>
/// Wraps an SWF clip as a button. Pressing tints it, leaving or clicking restores the tint, and a
/// click raises mh with id and plays a sound.
/// </summary>
public class CmyInstButton{
	public MovieClip itemBT;
	public int id;
	private Vector2 btScale;
	private bool isDown;
	public CmyInstButton(MovieClip tMC){
		id = 0;
		itemBT = tMC;
		isDown = false;
		btScale.x = btScale.y = tMC.scaleX;
		itemBT.addEventListener(MouseEvent.CLICK,itemClick);
		itemBT.addEventListener(MouseEvent.MOUSE_DOWN,itemDown);
		itemBT.addEventListener(MouseEvent.MOUSE_LEAVE,itemUp);
	}
	public event myHnd mh;

	private void itemClick(CEvent e){
		float curAlpha = itemBT.alpha;
		itemBT.colorTransform = new Color(1.0f,1.0f,1.0f,curAlpha);
		// mh needs at least one subscriber, or invoking it throws. The sound comes from the
		// CglobalSound component on the main camera.
		mh(id);
		Transform mainCamera = Camera.main.transform;
		CglobalSound cGS = (CglobalSound)mainCamera.GetComponent("CglobalSound");
		cGS.playButton();
	}

	private void itemDown(CEvent e){
		isDown = true;
		float curAlpha = itemBT.alpha;
		itemBT.colorTransform = new Color(0.7f,2.0f,0.7f,curAlpha);
	}

	private void itemUp(CEvent e){
		if (isDown) {
			isDown = false;
			float curAlpha = itemBT.alpha;
			itemBT.colorTransform = new Color(1.0f,1.0f,1.0f,curAlpha);
		}
	}

	/// <summary>
	/// Detaches the three listeners that the constructor attached. The clip itself is left on the
	/// stage.
	/// </summary>
	public void clear(){
		itemBT.removeEventListener(MouseEvent.CLICK,itemClick);
		itemBT.removeEventListener(MouseEvent.MOUSE_DOWN,itemDown);
		itemBT.removeEventListener(MouseEvent.MOUSE_LEAVE,itemUp);
	}
}
