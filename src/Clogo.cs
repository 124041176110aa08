/*
 * Runs the startup scene and carries the player from launch to the title scene. In the China
 * branch, private data is read from or saved to PlayerPrefsX and the title scene loads at once.
 * Otherwise a chain of Kakao and server callbacks runs in this order: login or cached token,
 * terms, game info, user info, default-data save, user insert and select, withdraw check, item
 * top-up, then notices before the title loads. Each callback starts the next request, and a failed
 * step is logged. Shared state lives in the JsonData.Instance singleton plus this object's
 * agreement flags and notice counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using pumpkin.display;
using pumpkin.events;
using System;

public class Clogo : MonoBehaviour {

	/// <summary>
	/// Must carry ClogoOverlay and Cloading components; Start and action cast their GetComponent
	/// results and use them at once, so a missing component throws on the next line.
	/// </summary>
	public Transform myUI;
	
	/// <summary>
	/// Shown when there is no valid token, after a login error, after unregistering, or when a
	/// guest declines the confirmation.
	/// </summary>
	public GameObject KakaoLoginView;
	/// <summary>
	/// Opened by either login button and closed only once both agreement flags are true.
	/// </summary>
	public GameObject TermsView;
	/// <summary>
	/// Reused for every notice; showNoticeAlertView fills its Contents label before each display.
	/// </summary>
	public GameObject NoticeAlertView;
	
	/// <summary>
	/// Written by onAuthorized and onTokens; action only logs it and branches on hasValidTokenCache
	/// instead.
	/// </summary>
	bool isKakaoAuth = false;
	/// <summary>
	/// Both agreement flags start false and flip on each toggle press, so an even number of presses
	/// leaves a flag false.
	/// </summary>
	bool isServiceAgree = false;
	bool isPersonalAgree = false;
	
	/// <summary>
	/// Index of the next notice to show; it is incremented only after a notice is displayed, so it
	/// equals noticeList.Count once the last one is up.
	/// </summary>
	int currentNoticeCount = 0;

	void Start() {
		// 중국 버전..
		if(Localized.currentNation == Local.China) {
			JsonData.Instance.isDailyCheck = false;
			JsonData.Instance.loginMode = LoginMode.China;
			// An empty value means no earlier launch saved data: defaults are built and their
			// serialized form is stored, so the next launch takes the else branch.
			string privateData = PlayerPrefsX.GetString(Define.LocalSaveData.PRIVATE_DATA);
			if(string.IsNullOrEmpty(privateData)) {
				setDefaultData();
				PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
			} else {
				UserUpdate.Instance.setPrivateDataToSingleTonData(privateData);
			}
		} else {
			JsonData.Instance.isDailyCheck = true;
			JsonData.Instance.loginMode = LoginMode.None;
			// onInitComplete then asks for authorization, and onTokens refreshes the token cache
			// that action checks later.
			KakaoNativeExtension.Instance.Init(onInitComplete, onTokens);	
		}
		
		
		// makeLogo calls main.openLoader straight away, so main must be assigned first or the call
		// throws.
		ClogoOverlay logo = (ClogoOverlay) myUI.GetComponent("ClogoOverlay");
		logo.main = this;
		logo.makeLogo();
	}
	
	void Update() {
		// Escape exits through Purchase.ExitGame at any point in this scene, including
		// mid-request.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Purchase.ExitGame();
		}
	}
	
	public void openLoader() {
		// Started by name with a 0.5 second wait before the orientation switch.
		StartCoroutine("nextLoading", 0.5f);
	}
	
	// wTime 초 있다가 로딩 실행..
	IEnumerator nextLoading(float wTime){
		yield return new WaitForSeconds(wTime);
		// The orientation change is not immediate, which is why action first waits on
		// checkOrientation.
		Screen.orientation = ScreenOrientation.Portrait;
		
		
		StartCoroutine(action());
	}
	/*
	* check 세로모드로 바뀌기 위해 잠시 height과 width이 0인 현상을 체크해주는 함수.
	* @since 2013-10-10
	* */
	IEnumerator checkOrientation() {
		// Yields one frame at a time while the screen is still wider than tall; a square screen,
		// or 0 by 0, ends the loop at once.
		while(Screen.height < Screen.width) {
			yield return null;
		}
	}
	
	IEnumerator action () {
		yield return StartCoroutine (checkOrientation ());
		
		Cloading loader = (Cloading) myUI.GetComponent("Cloading");
		
		// The loading display is shown before branching; only the China branch hides it again
		// here, while the other branches change the bar through kakaoLoginViewVisible.
		loader.makeLoading(true);
		Debug.Log ("hasValidToken ? : " + KakaoNativeExtension.Instance.hasValidTokenCache ());
		Debug.Log ("isKakaoAuth ? : " + isKakaoAuth);				
		
		// China skips all Kakao and server steps. A valid cached token goes straight to the data
		// chain, as a finished login would. Anything else waits for the user at the login view.
		if(JsonData.Instance.loginMode == LoginMode.China) {
			loader.makeLoading(false);
			StartCoroutine("waitAndLoad", 1.0f);
		} else if (KakaoNativeExtension.Instance.hasValidTokenCache ()) {
			JsonData.Instance.loginMode = LoginMode.Kakao;
			getDefaultData();
		} else {
			kakaoLoginViewVisible(true);
		}
	}
	
	/// <summary>
	/// Started by name with 1.0 second from the China branch, an empty notice list and the last
	/// notice close.
	/// </summary>
	IEnumerator waitAndLoad(float wTime) {		
		yield return new WaitForSeconds(wTime);
		
		// 로딩실행..
		Application.LoadLevel(GlobalData.SCENE_NAME_TITLE);
		
		StopCoroutine("waitAndLoad");
	}
	
	// KAKAO_LOGIN
	void KakaoLoginBtnPressed() {
		Debug.Log ("KakaoLoginBtnPressed");
		// loginMode set here decides in TermsAgreeBtnPressed whether a native login or the guest
		// confirmation follows.
		JsonData.Instance.loginMode = LoginMode.Kakao;
		TermsView.SetActive(true);
		KakaoLoginView.SetActive(false);
	}
	
	// GUEST_LOGIN
	void GuestLoginBtnPressed() {
		Debug.Log ("GuestLoginBtnPressed");
		JsonData.Instance.loginMode = LoginMode.Guest;
		TermsView.SetActive(true);
		KakaoLoginView.SetActive(false);
	}
	
	void ServiceTogglePressed() {
		isServiceAgree = !isServiceAgree;
	}
	
	void PersonalTogglePressed() {
		isPersonalAgree = !isPersonalAgree;
	}
	
	void TermsAgreeBtnPressed() {
		// Both agreements are required. Otherwise the Agree_Terms alert shows, which
		// alertViewClickButtonIndex has no case for, so TermsView stays open for another try.
		if(isServiceAgree && isPersonalAgree) {
			TermsView.SetActive(false);
			if(JsonData.Instance.loginMode == LoginMode.Kakao) {
				KakaoNativeExtension.Instance.Login(onLoginComplete, onLoginError);
			} else {
				GameObject alertUI = GlobalFunction.Instance.findAlertView();
				// The answer comes back through the Guest_Confirm case of
				// alertViewClickButtonIndex.
				alertUI.GetComponent<AlertView>().showAlertView(AlertViewStyle.Guest_Confirm, alertViewClickButtonIndex);
			}
		} else {
			GameObject alertUI = GlobalFunction.Instance.findAlertView();
			alertUI.GetComponent<AlertView>().showAlertView(AlertViewStyle.Agree_Terms, alertViewClickButtonIndex);
		}
	}
	
	void kakaoLoginViewVisible(bool isShow) {
		KakaoLoginView.SetActive(isShow);
		// 로딩바 노출..
		if(myUI != null) {
			Cloading loader = (Cloading) myUI.GetComponent("Cloading");
			// Passes the inverse flag, so showing the login view sends false to MoveLoadingBar and
			// hiding it sends true.
			loader.StartCoroutine("MoveLoadingBar", !isShow);
		}
	}
	
	/*************************
	* KAKAOTALK BLOCK
	* @since 2013-09-06
	**************************/
	#region
	void onInitComplete() {
		// Runs after Init finishes, and the answer is only stored in isKakaoAuth.
		KakaoNativeExtension.Instance.Authorized (onAuthorized);
	}
	
	void onAuthorized (bool _authorized) {
		if (_authorized)
		    isKakaoAuth = true;
		else
			isKakaoAuth = false;
	}
	
	void onTokens (string accessToken, string refreshToken) {
		// The cache is updated first so the validity check below reflects the new tokens.
		KakaoNativeExtension.Instance.updateTokenCache (accessToken, refreshToken);
		
		if (KakaoNativeExtension.Instance.hasValidTokenCache ())
			isKakaoAuth = true;
		else
			isKakaoAuth = false;
	}
	
	void onLoginComplete() {
		Debug.Log ("onLoginComplete Success!");
		
		// Joins the same data chain as the cached-token path in action.
		getDefaultData();
	}
	void onLoginError(string status, string message) {
		Debug.Log("onLoginError! status : " + status + ", message : " + message);
		
		// Returns to the login view so the user can retry or choose guest.
		kakaoLoginViewVisible(true);
	}
	
	#endregion
	/*************************
	* KAKAOTALK BLOCK END
	**************************/

	void getDefaultData() {
		// Hides the login view and moves the loading bar, then starts the server game-info
		// request. Its error handler only logs, so a failure stops the chain there.
		kakaoLoginViewVisible(false);
		JsonRequestHandler.Instance.GameInfo(jsonGameInfoComplete, jsonGameInfoError);
	}
	
	#region GameInfoJson

	void jsonGameInfoComplete() {
		Debug.Log ("jsonGameInfoComplete Success!");
		
		// Server game info is followed by the Kakao game info; only success moves on to user info.
		KakaoNativeExtension.Instance.loadGameInfo(onGameInfoComplete, onGameInfoError);
	}
	void jsonGameInfoError(string message) {
		Debug.Log ("jsonGameInfoError Error! : " + message);
	}
	#endregion
	
	#region GameInfo
	

		#region GameInfo
	/// <summary>
	/// Every value is read only to be turned into strings for one log call; nothing here is stored.
	/// The method's real work is the last call, which requests user info.
	/// </summary>
	void onGameInfoComplete() {
		Debug.Log ("onGameInfoComplete");
		int max_heart = KakaoGameInfo.Instance.max_heart;
		string _s_max_heart = max_heart.ToString();
		
		int rechargeable_heart = KakaoGameInfo.Instance.rechargeable_heart;
		string _s_rechargeable_heart = rechargeable_heart.ToString();
		
		int heart_regen_interval = KakaoGameInfo.Instance.heart_regen_interval;
		string _s_heart_regen_interval = heart_regen_interval.ToString();
		
		int game_message_interval = KakaoGameInfo.Instance.game_message_interval;
		string _s_game_message_interval = game_message_interval.ToString();
		
		int invitation_interval = KakaoGameInfo.Instance.invitation_interval;
		string _s_invitation_interval = invitation_interval.ToString();
		
		DateTime next_score_reset_time = KakaoGameInfo.Instance.next_score_reset_time;
		string _s_next_score_reset_time = next_score_reset_time.ToString();
		
		DateTime last_score_reset_time = KakaoGameInfo.Instance.last_score_reset_time;
		string _s_last_score_reset_time = last_score_reset_time.ToString();
		double last_score_reset_timestamp = KakaoGameInfo.Instance.last_score_reset_timestamp;
		string _s_last_score_reset_timestamp = last_score_reset_timestamp.ToString();
		
		double next_score_reset_timestamp = KakaoGameInfo.Instance.next_score_reset_timestamp;
		string _s_next_score_reset_timestamp = next_score_reset_timestamp.ToString();
						
		string min_version_for_ios = KakaoGameInfo.Instance.min_version_for_ios;
		string current_version_for_ios = KakaoGameInfo.Instance.current_version_for_ios;
		string min_version_for_android = KakaoGameInfo.Instance.min_version_for_android;
		string current_version_for_android = KakaoGameInfo.Instance.current_version_for_android;
		
		string notice = KakaoGameInfo.Instance.notice;
		GlobalFunction.Instance.showArrayLog("onGameInfoComplete Success!", new ArrayList() 
			{
			_s_max_heart, 
			_s_heart_regen_interval, 
			_s_rechargeable_heart, 
			_s_game_message_interval, 
			_s_invitation_interval, 
			_s_next_score_reset_time,
			_s_last_score_reset_time,
			_s_next_score_reset_timestamp,
			_s_last_score_reset_timestamp,
			min_version_for_ios,
			current_version_for_ios,
			min_version_for_android,
			current_version_for_android,
			notice,
			});
		
		KakaoNativeExtension.Instance.loadGameUserInfo(onGameUserInfoComplete, onGameUserInfoError);
	}
	void onGameInfoError(string status, string message) {
		Debug.Log ("onGameInfoError Error! status : " + status + ", message : " + message);
		// Only status "-400" sends the user back to the login view; any other status just logs and
		// the chain stops.
		if(status == "-400") {
			kakaoLoginViewVisible(true);
		}
	}
	#endregion
	
	#region GameUserInfo
	void onGameUserInfoComplete() {
		string user_id = KakaoGameUserInfo.Instance.user_id;
		string nickname = KakaoGameUserInfo.Instance.nickname;
		print (user_id + "        ****************　　　　"+nickname);
		string strProfile_image_url = KakaoGameUserInfo.Instance.profile_image_url;
		
		string strMessage_blocked = KakaoGameUserInfo.Instance.message_blocked ? "true" : "false";
		
		int exp = KakaoGameUserInfo.Instance.exp;
		string _strExp = exp.ToString();
		
		int heart = KakaoGameUserInfo.Instance.heart;
		string _strHeart = heart.ToString();
		
		double heart_regen_starts_at = KakaoGameUserInfo.Instance.heart_regen_starts_at;
		string _strHeart_regen_starts_at = heart_regen_starts_at.ToString();
		
		double server_time = KakaoGameUserInfo.Instance.server_time;
		string _strServer_time = server_time.ToString();
		
		// Default
		string strPublicData = KakaoGameUserInfo.Instance.publicData == null ? null : Encoding.UTF8.GetString(KakaoGameUserInfo.Instance.publicData);
		string strPrivateData = KakaoGameUserInfo.Instance.privateData == null ? null : Encoding.UTF8.GetString(KakaoGameUserInfo.Instance.privateData);
		
		int messageCnt = KakaoGameUserInfo.Instance.message_count;
		string strMessageCount = messageCnt.ToString();
		
		GlobalFunction.Instance.showArrayLog("onGameUserInfoComplete Success!", new System.Collections.ArrayList() 
			{
			user_id, 
			nickname,
			strProfile_image_url,
			_strExp,
			_strHeart,
			strMessage_blocked,
			_strHeart_regen_starts_at,
			_strServer_time,
			strPublicData,
			strPrivateData,					
			strMessageCount
			});	
		
		
		// Missing, empty or exactly "money|1200" private data is treated as no saved data.
		// Defaults are built and pushed with userUpdateForKakao, and success continues through
		// userUpdateSuccessForKakao.
		if(strPrivateData == null || strPrivateData.Equals (string.Empty) || strPrivateData.Equals ("money|1200")) {
			// Data to Default					
			setDefaultData();
						
			// Data Save
			UserUpdate.Instance.userUpdateForKakao(0, 
				userUpdateSuccessForKakao, 
				userUpdateFailForKakao
				);															
		} else {
			// Singleton Data(Private) Set!
			UserUpdate.Instance.setPrivateDataToSingleTonData(strPrivateData);
			// With no scores, or a first season score of 0, the weekly distance and the first
			// mission are reset and saved before continuing. Otherwise the save is skipped and the
			// chain goes straight to the platform message.
			if(KakaoGameUserInfo.Instance.scores.Count == 0 || KakaoGameUserInfo.Instance.scores[0].season_score == 0) {
				JsonData.Instance.weeklyDis = 0;
				GlobalData.missionIsComplete[0] = GlobalData.MISSION_ING;
				
				// Data Save
				UserUpdate.Instance.userUpdateForKakao(0, 
					userUpdateSuccessForKakao, 
					userUpdateFailForKakao
					);
			} else {
				sendCurrentPlatformMessage();
			}
		}
	}
	void onGameUserInfoError(string status, string message) {
		Debug.Log ("onGameUserInfoError Error! status : " + status + ", message : " + message);
		// Any user-info failure returns to the login view.
		kakaoLoginViewVisible(true);
	}
	#endregion
	
	void userUpdateSuccessForKakao() {
		Debug.Log ("userUpdateSuccessForKakao Success!");
		
		// Both save paths and the no-save path meet at sendCurrentPlatformMessage.
		sendCurrentPlatformMessage();
	}
	
	void userUpdateFailForKakao(string message) {		
		// A failed save is only logged, so the chain stops.
		Debug.Log ("Logout userUpdateFailForKakao! " + message);
	}
	
	/// <summary>
	/// Fills JsonData.Instance with a fresh profile. It builds three '&amp;'-joined key=value
	/// strings and appends one entry per catalog code to the owned lists. The lists are not cleared
	/// first, so every call adds a full new set.
	/// </summary>
	void setDefaultData() {
		// Mission
		StringBuilder mission = new StringBuilder ();
		// The loop runs for missionIsComplete.Length but reads rows of missionData, so missionData
		// needs at least that many rows.
		for(int i = 0; i < GlobalData.missionIsComplete.Length; i++) {
			string key = GlobalData.missionData[i, 0];
			// An empty builder marks the first pair, which gets no leading '&'. Keys k1 and k2
			// give "k1=V&k2=V", where V is MISSION_ING.
			if(mission.ToString ().Length == 0) {
				mission.AppendFormat(string.Format("{0}={1}", key, GlobalData.MISSION_ING));
			} else {
				mission.AppendFormat(string.Format("&{0}={1}", key, GlobalData.MISSION_ING));
			}
		}
		
		// Daily_check
		StringBuilder daily_check = new StringBuilder ();
		for(int i = 0; i < GlobalData.dailyCheckIsComplete.Length; i++) {
			string key = GlobalData.dailyCheckData[i, 0];
			if(daily_check.ToString().Length == 0) {
				daily_check.AppendFormat(string.Format("{0}={1}", key, GlobalData.DAILYCHECK_ING));
			} else {
				daily_check.AppendFormat(string.Format("&{0}={1}", key, GlobalData.DAILYCHECK_ING));		
			}
		}
		
		
		// Invite
		StringBuilder invite = new StringBuilder ();
		// Keys are plain indices, so three reward terms give "0=F&1=F&2=F" with F as INVITE_FALSE.
		for(int i = 0; i < GlobalData.inviteRewardTerm.Length; i++) {
			if(invite.ToString ().Length == 0) {
				invite.AppendFormat(string.Format("{0}={1}", i.ToString (), GlobalData.INVITE_FALSE));
			} else {
				invite.AppendFormat(string.Format("&{0}={1}", i.ToString (), GlobalData.INVITE_FALSE));
			}
		}
		
		for(int i = 0; i < JsonData.Instance.TotalItemCode.Length; i++) {
			JsonData.Item item = new JsonData.Item();
			item.itemCode = JsonData.Instance.TotalItemCode[i];
			item.itemName = JsonData.Instance.getItemCodeToString(JsonData.Instance.TotalItemCode[i]);	
			
			// The first character of the code picks both the starting levels and the list it goes
			// into, so every code must be non-empty.
			string headerCode = JsonData.Instance.TotalItemCode[i].Substring(0, 1);
			// A0001 starts at levels 1/1 and C0001 at 1/0; other B codes start at 0/0; everything
			// else gets -1/0.
			if(JsonData.Instance.TotalItemCode[i].Equals(JsonCommon.Item.itemCodeA0001)) {			
				item.level1 = "1";
				item.level2 = "1";
			} else if (JsonData.Instance.TotalItemCode[i].Equals(JsonCommon.Item.itemCodeC0001)) {
				item.level1 = "1";
				item.level2 = "0";
			} else if ((headerCode.Equals("B"))) {
				item.level1 = "0";
				item.level2 = "0";
			} else {
				item.level1 = "-1";
				item.level2 = "0";
			}
			
			// Headers other than A, B and C get built but are added to no list.
			switch(headerCode) {
			case "A" :
				JsonData.Instance.arrayHaveCharacter.Add(item);
				break;
			case "B" :
				JsonData.Instance.arrayHaveItem.Add(item);
				break;
			case "C" :
				JsonData.Instance.arrayHaveWeapon.Add(item);
				break;
			}
			
		}
		
		
		JsonData.Instance.totalPlay = 0;
		JsonData.Instance.totalDis = 0;
		JsonData.Instance.highScore = 0;
		JsonData.Instance.highDis = 0;
		JsonData.Instance.curCharacter = JsonCommon.Item.itemCodeA0001;
		JsonData.Instance.curWeapon = JsonCommon.Item.itemCodeC0001;
		JsonData.Instance.mission = mission.ToString(); //Default
		JsonData.Instance.weeklyDis = 0;
		JsonData.Instance.dailyCount = 0;
		JsonData.Instance.dailyDate = string.Empty;
		JsonData.Instance.dailyCheck = daily_check.ToString();		
		JsonData.Instance.inviteReceive = invite.ToString();
		JsonData.Instance.inviteLastDate = string.Empty;					
		// Apart from the zeroed counters, the fresh profile starts with flower at "5" and banana
		// and coin at "0".
		JsonData.Instance.flower = "5";
		JsonData.Instance.banana = "0";
		JsonData.Instance.coin = "0";		
	}
	#endregion
	

	#region KakaotalkMessageBlock
	/*************************
	* KAKAOTALK BLOCK
	* @since 2013-09-06
	**************************/
	void sendCurrentPlatformMessage() {
		// When the Android call finishes, androidGetDataComplete moves the chain on to the server
		// user insert.
		AndroidAPIManager.Instance.sendAndroidToMessage(androidGetDataComplete);
	}
	
	void androidGetDataComplete() {		
		callUserInsert();
	}
	
	void callUserInsert() {
		JsonRequestHandler.Instance.UserInsert(jsonUserInsertComplete, jsonUserInsertError);
	}
	
	void jsonUserInsertComplete() {
		Debug.Log ("jsonUserInsertComplete Success!");
		
		// A successful insert logs FirstLogin before the user select. A duplicate-code error skips
		// that log, and any other error stops the chain.
		AdminLog.Instance.SendLog(LogType.FirstLogin, null);
		
		JsonRequestHandler.Instance.UserSelect(jsonUserSelectComplete, jsonUserSelectError);
	}
	void jsonUserInsertError(string message) {
		Debug.Log ("jsonUserInsertError Error! : " + message);
		
		// 중복에러일 경우 단순 로긴으로 인식하여 넘기자..
		if(message == "101") {
			JsonRequestHandler.Instance.UserSelect(jsonUserSelectComplete, jsonUserSelectError);
		}
	}
	
	void jsonUserSelectComplete() {
		Debug.Log ("jsonUserSelectComplete Success!");
		
		Debug.Log ("withdraw : " + JsonData.Instance.withdraw);
		
		AdminLog.Instance.SendLog(LogType.Login, null);
		
		// An empty, null or "null" withdraw value means an active account, and item loading
		// continues.
		if(JsonData.Instance.withdraw == null || JsonData.Instance.withdraw == string.Empty || JsonData.Instance.withdraw == "null") {				
			JsonRequestHandler.Instance.ItemSelect(jsonItemSelectComplete, jsonItemSelectError);
		} else {			
			double currentTime = GlobalFunction.Instance.ConvertToTimestamp(System.DateTime.Now);
			// Elapsed time is measured against cooltime days times 86400, so both sides are
			// treated as seconds. With a cooltime of "7", the limit is 604800 seconds.
			double subtractTimestamp = currentTime - double.Parse(JsonData.Instance.withdraw);
			Debug.Log("display format : " + string.Format("{0}, {1}", subtractTimestamp, (int)(subtractTimestamp) / 60));
			
			string withDrawCoolTime = JsonData.Instance.withDrawCoolTime;
			if(withDrawCoolTime == null || withDrawCoolTime == string.Empty) {
				// A null or empty server cooltime falls back to GlobalData.withDrawCoolTime.
				withDrawCoolTime = GlobalData.withDrawCoolTime;
			}
			// Ten days since withdrawing (864000 seconds) is over 604800 and shows
			// WithDraw_Request; anything within the limit shows WithDraw_Cancel. double.Parse
			// throws on a value that is not numeric.
			if(subtractTimestamp > 60 * 60 * 24 * double.Parse(withDrawCoolTime)) {
				GameObject alertUI = GlobalFunction.Instance.findAlertView();
				alertUI.GetComponent<AlertView>().showAlertView(AlertViewStyle.WithDraw_Request, alertViewClickButtonIndex);
			} else {
				GameObject alertUI = GlobalFunction.Instance.findAlertView();
				alertUI.GetComponent<AlertView>().showAlertView(AlertViewStyle.WithDraw_Cancel, alertViewClickButtonIndex);
			}
		}
		
	}
	void jsonUserSelectError(string message) {
		Debug.Log ("jsonUserSelectError Error! : " + message);
	}
	
	/*************************
	* KAKAOTALK BLOCK END
	**************************/
	#endregion
	
	void jsonItemSelectComplete() {
		Debug.Log ("jsonItemSelectComplete Success!");
		
		// Merges every owned entry to compare with the full catalog of item codes.
		List<JsonData.Item> ReceiveDataTotal = new List<JsonData.Item>();
		ReceiveDataTotal.AddRange(JsonData.Instance.arrayHaveCharacter);				
		ReceiveDataTotal.AddRange(JsonData.Instance.arrayHaveItem);
		ReceiveDataTotal.AddRange(JsonData.Instance.arrayHaveWeapon);
		
		Debug.Log ("ReceiveDataTotal Count : " + ReceiveDataTotal.Count);
		Debug.Log ("arrayHaveCharacter Count : " + JsonData.Instance.arrayHaveCharacter.Count);
		Debug.Log ("arrayHaveItem Count : " + JsonData.Instance.arrayHaveItem.Count);
		Debug.Log ("arrayHaveWeapon Count : " + JsonData.Instance.arrayHaveWeapon.Count);
		
		// When fewer items are owned than the catalog holds, the first catalog code not owned is
		// inserted. Insert success calls ItemSelect again, so this method runs once per missing
		// item. Five codes with three owned take two round trips before the notices load.
		if(ReceiveDataTotal.Count < JsonData.Instance.TotalItemCode.Length){
			string sendItemCode = string.Empty;
			if(ReceiveDataTotal.Count == 0) {
				sendItemCode = JsonCommon.Item.itemCodeA0001;
			}
			// Matched codes are blanked, so the first code left non-empty is the first unowned one
			// in catalog order.
			for(int i = 0; i < JsonData.Instance.TotalItemCode.Length; i++) {
				string itemCode = JsonData.Instance.TotalItemCode[i];
				
				for(int j = 0; j < ReceiveDataTotal.Count; j++) {
					JsonData.Item item = ReceiveDataTotal[j];
					string user_itemCode = item.itemCode;
					
					// 보유된 아이템이라면 체크종료 하고 다음으로..
					if(itemCode.Equals(user_itemCode)) {
						itemCode = string.Empty;
						break;
					}
				}
				
				// 서버전송 될 시 체크중지
				if(itemCode != string.Empty) {
					sendItemCode = itemCode;
					break;
				}
			}
			Debug.Log("sendItemCode : "+sendItemCode);
			
			if(sendItemCode != string.Empty) {
				JsonRequestHandler.Instance.ItemInsert(sendItemCode, jsonItemInsertComplete, jsonItemInsertError);
			} else {
				// Every catalog code is owned, possibly through duplicates making up the count, so
				// the flow moves on to notices.
				JsonRequestHandler.Instance.CurrentNoticeList(jsonCurrentNoticeListComplete, jsonCurrentNoticeListError);
			}
		} else {
			JsonRequestHandler.Instance.CurrentNoticeList(jsonCurrentNoticeListComplete, jsonCurrentNoticeListError);
		}
	}
	void jsonItemSelectError(string message) {
		Debug.Log ("jsonUserSelectError Error! : " + message);
	}
	
	void jsonItemInsertComplete() {
		Debug.Log ("jsonItemInsertComplete Success!");
		JsonRequestHandler.Instance.ItemSelect(jsonItemSelectComplete, jsonItemSelectError);
	}
	void jsonItemInsertError(string message) {
		// A failed insert only logs, leaving the loading screen up with no next step.
		Debug.Log ("jsonItemInsertError Error! : " + message);
	}
	
	void jsonCurrentNoticeListComplete() {
		Debug.Log ("jsonCurrentNoticeListComplete Success!");
		
		// With no notices the title loads after one second; otherwise notices show one at a time.
		if(JsonData.Instance.noticeList.Count == 0) {
			StartCoroutine("waitAndLoad", 1.0f);
		} else {
			StartCoroutine("showNoticeAlertView");	
		}
	}
	
	void jsonCurrentNoticeListError(string message) {
		Debug.Log ("jsonCurrentNoticeListError Error! : " + message);
	}
	
	public void NoticeAlertViewCloseBtnPressed() {
		NoticeAlertView.SetActive(false);
		
		// The counter has already passed the notice just closed, so equality means the last one
		// was shown.
		if(currentNoticeCount == JsonData.Instance.noticeList.Count) {
			StartCoroutine("waitAndLoad", 1.0f);
		} else {
			StartCoroutine("showNoticeAlertView");
		}
	}

	/* 공지사항 목록번호에 맞추어 순차적으로 노출하기 위함. 
	 * 최초 접근시 여러개의 공지를 동시에 노출하지 못하기에 N초 지연시간을 두고 순차 노출하게끔 한다.
	 * @since 2013.11.22.
	 * */
	IEnumerator showNoticeAlertView() {
		yield return new WaitForSeconds(1.0f);
		JsonData.NoticeList notice = JsonData.Instance.noticeList[currentNoticeCount];
			
		GameObject goContents = NoticeAlertView.transform.FindChild("Contents").gameObject;
		goContents.GetComponent<UILabel>().text = notice.contents;
		NoticeAlertView.SetActive(true);
		
		currentNoticeCount++;
	}
	
	/****************** WITHDRAW & RE_JOIN *************/
	void jsonWithdrawComplete() {
		Debug.Log ("jsonWithdrawComplete Success!");
		
		AdminLog.Instance.SendLog(LogType.WithDrawCancel, null);
		// Reloading the logo scene starts this whole flow again from Start.
		Application.LoadLevel(GlobalData.SCENE_NAME_LOGO);
	}
	void jsonWithdrawError(string message) {
		Debug.Log ("jsonWithdrawError Error! : " + message);
	}
	
	/// <summary>
	/// Re-joining sends UpdateUser first, then cancels the withdraw; the cancel's success reloads
	/// the logo scene.
	/// </summary>
	void jsonUpdateUserComplete() {
		Debug.Log ("jsonUpdateUserComplete Success!");
		
		AdminLog.Instance.SendLog(LogType.ReJoin, null);
		
		// 탈퇴 취소에 따른 권한 제거..
		JsonRequestHandler.Instance.Withdraw(JsonCommon.User.cancel, jsonWithdrawComplete, jsonWithdrawError);
	}
	void jsonUpdateUserError(string message) {		
		Debug.Log ("jsonUpdateUserError Error! : " + message);
	}
	
	
	void alertViewClickButtonIndex(AlertView alertView) {
		Debug.Log (string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
		// Agree_Terms has no case, so that alert only closes.
		switch(alertView.alertViewStyle) {
		case AlertViewStyle.WithDraw_Cancel :
			if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK) {
				JsonRequestHandler.Instance.Withdraw(JsonCommon.User.cancel, jsonWithdrawComplete, jsonWithdrawError);
			} else {
				// Declining the withdraw cancel unregisters from Kakao; success returns to the
				// login view.
				KakaoNativeExtension.Instance.Unregister(onUnregisterComplete, onUnregisterError);
			}
			break;
		case AlertViewStyle.WithDraw_Request :
			if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK) {
				JsonRequestHandler.Instance.UpdateUser(jsonUpdateUserComplete, jsonUpdateUserError);
			}
			break;
		case AlertViewStyle.Guest_Confirm :
			if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK) {
				// A guest gets a fresh default profile with no server save and goes straight to
				// the title; declining returns to the login view.
				setDefaultData();
				JsonData.Instance.curCharacter = JsonCommon.Item.itemCodeA0001;
				JsonData.Instance.curWeapon = JsonCommon.Item.itemCodeC0001;
				
				Application.LoadLevel(GlobalData.SCENE_NAME_TITLE);
			} else {
				kakaoLoginViewVisible(true);
			}
			break;
		case AlertViewStyle.Escape :
			if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK) {
				// Only OK on the Escape alert quits.
				Application.Quit();
			}
			break;
		}
	}
	
	void onUnregisterComplete() {
		Debug.Log ("onUnregisterComplete Success!");
		kakaoLoginViewVisible(true);
	}
	
	void onUnregisterError(string status, string message) {
		Debug.Log("onUnregisterError! status : " + status + ", message : " + message);
	}

}
