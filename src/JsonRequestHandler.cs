/*
 * Sends the game's server requests and turns their JSON replies into stored data and callbacks.
 * Each public method stores its callbacks in the matching JsonResponseHandler fields, keeps its
 * arguments in temp fields, and calls HttpRequestStart with a JsonAction. HttpRequestStart refuses
 * to start while JsonData.Instance.isHttpRequest is set; otherwise it sets the flag, builds the
 * field dictionary and a SHA-1 secKey for that action, and passes them to POST. POST encrypts the
 * fields into a WWWForm and starts the WaitForRequest coroutine, which clears the flag, reads code
 * and value from the reply, and dispatches by action and code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Only one request is in flight at a time, so the temp fields below carry each request's arguments
/// from the public method to form building and on to the reply handler.
/// </summary>
public class JsonRequestHandler : MonoBehaviour
{
	/// <summary>
	/// Holds the type passed to Withdraw. It is sent as the type field, and WaitForRequest compares
	/// it again to choose the log entry.
	/// </summary>
	private string tempWithDrawType;
	
	/// <summary>
	/// Holds the code from ItemInsert. It drives the starting levels in HttpRequestStart and is
	/// read again for the ItemAdd log once the reply arrives.
	/// </summary>
	private string tempItemInsertItemCode;
	/// <summary>
	/// Holds the ItemUpdate arguments, with the levels stored as text because both the form and the
	/// secKey concatenation use the string form.
	/// </summary>
	private string tempItemUpdateItemCode;
	private string tempItemUpdateLevel1;
	private string tempItemUpdateLevel2;
	
	/// <summary>
	/// Holds the InviteInsert arguments. InviteUpdate also writes the status and seqNo fields, so
	/// whichever of the two ran last supplies the status.
	/// </summary>
	private string tempInviteInsertTargetKakaoNo;
	private string tempInviteInsertStatus;
	private string tempInviteInsertItemCode;
	private string tempInviteInsertSeqNo;
	
	/// <summary>
	/// Holds the PurchaseInsert arguments. The price is kept until the reply and passed to the
	/// purchase completion callback.
	/// </summary>
	private string tempPurchaseInsertCoin;
	private string tempPurchaseInsertPrice;
	
	static JsonRequestHandler _instance = null;
	
	/// <summary>
	/// Searches the scene on every access instead of returning the cached field. If nothing is
	/// found, it creates a GameObject named JsonRequestHandler, and DontDestroyOnLoad keeps it
	/// across scene loads, so a WaitForRequest coroutine running on it keeps going.
	/// </summary>
	public static JsonRequestHandler Instance 
	{    
		get 
		{        
			_instance = FindObjectOfType(typeof(JsonRequestHandler)) as JsonRequestHandler;
			if (!_instance) 
			{            
    			_instance = new GameObject("JsonRequestHandler").AddComponent(typeof(JsonRequestHandler)) as JsonRequestHandler;        
			    DontDestroyOnLoad(_instance);
			}        
			
			return _instance;    
		}
	}
	
	
	public void init()
	{
		
    }
	
	#region UI Action
	
	/// <summary>
	/// Sends no user data. On success, the reply is stored through setGameInfoFromJSON before the
	/// completion callback runs.
	/// </summary>
	public void GameInfo(JsonResponseHandler.delegateGameInfoComplete complete, JsonResponseHandler.delegateGameInfoError error)
	{
		Debug.Log("GameInfo");
		JsonResponseHandler.Instance.jsonGameInfoComplete = complete;
		JsonResponseHandler.Instance.jsonGameInfoError = error;
		this.HttpRequestStart(JsonAction.GameInfo); 
	}

	/// <summary>
	/// This is the only action whose error callback is invoked in this class; it receives the
	/// message "101" when the server answers with that code.
	/// </summary>
	public void UserInsert(JsonResponseHandler.delegateUserInsertComplete complete, JsonResponseHandler.delegateUserInsertError error)
	{
		Debug.Log("UserInsert");
		JsonResponseHandler.Instance.jsonUserInsertComplete = complete;
		JsonResponseHandler.Instance.jsonUserInsertError = error;
		this.HttpRequestStart(JsonAction.UserInsert); 
	}
	
	public void UserUpdatePlayTime(JsonResponseHandler.delegateUserUpdatePlayTimeComplete complete, JsonResponseHandler.delegateUserUpdatePlayTimeError error)
	{
		Debug.Log("UserUpdatePlayTime");
		JsonResponseHandler.Instance.jsonUserUpdatePlayTimeComplete = complete;
		JsonResponseHandler.Instance.jsonUserUpdatePlayTimeError = error;
		this.HttpRequestStart(JsonAction.UserUpdatePlayTime); 
	}

	public void UpdateUser(JsonResponseHandler.delegateUpdateUserComplete complete, JsonResponseHandler.delegateUpdateUserError error)
	{
		Debug.Log("UpdateUser");
		JsonResponseHandler.Instance.jsonUpdateUserComplete = complete;
		JsonResponseHandler.Instance.jsonUpdateUserError = error;
		this.HttpRequestStart(JsonAction.UpdateUser); 
	}
	
	/// <summary>
	/// The callbacks and withDrawType are stored before HttpRequestStart's busy check, so a call
	/// made while another request is pending still overwrites them.
	/// </summary>
	public void Withdraw(string withDrawType, JsonResponseHandler.delegateWithdrawComplete complete, JsonResponseHandler.delegateWithdrawError error)
	{
		Debug.Log("Withdraw");
		this.tempWithDrawType = withDrawType;
		JsonResponseHandler.Instance.jsonWithdrawComplete = complete;
		JsonResponseHandler.Instance.jsonWithdrawError = error;
		this.HttpRequestStart(JsonAction.Withdraw); 
	}
	
	public void UserMoneyUpdate(JsonResponseHandler.delegateUserMoneyUpdateComplete complete, JsonResponseHandler.delegateUserMoneyUpdateError error)
	{
		Debug.Log("UserMoneyUpdate");
		JsonResponseHandler.Instance.jsonUserMoneyUpdateComplete = complete;
		JsonResponseHandler.Instance.jsonUserMoneyUpdateError = error;
		this.HttpRequestStart(JsonAction.UserMoneyUpdate); 
	}
	
	public void UserSelect(JsonResponseHandler.delegateUserSelectComplete complete, JsonResponseHandler.delegateUserSelectError error)
	{
		Debug.Log("UserSelect");
		JsonResponseHandler.Instance.jsonUserSelectComplete = complete;
		JsonResponseHandler.Instance.jsonUserSelectError = error;
		this.HttpRequestStart(JsonAction.UserSelect); 
	}
	
	/// <summary>
	/// The item code must be non-empty, because HttpRequestStart takes its first character to
	/// choose the starting levels.
	/// </summary>
	public void ItemInsert(string insertItemCode, JsonResponseHandler.delegateItemInsertComplete complete, JsonResponseHandler.delegateItemInsertError error)
	{
		Debug.Log("ItemInsert " + insertItemCode);
		this.tempItemInsertItemCode = insertItemCode;
		JsonResponseHandler.Instance.jsonItemInsertComplete = complete;
		JsonResponseHandler.Instance.jsonItemInsertError = error;
		this.HttpRequestStart(JsonAction.ItemInsert); 
	}
	
	public void ItemUpdate(string itemCode, int level1, int level2, 
						   JsonResponseHandler.delegateItemUpdateComplete complete, JsonResponseHandler.delegateItemUpdateError error)
	{
		Debug.Log("ItemUpdate");
		this.tempItemUpdateItemCode = itemCode;
		this.tempItemUpdateLevel1 = level1.ToString();
		this.tempItemUpdateLevel2 = level2.ToString();
		JsonResponseHandler.Instance.jsonItemUpdateComplete = complete;
		JsonResponseHandler.Instance.jsonItemUpdateError = error;
		this.HttpRequestStart(JsonAction.ItemUpdate); 
	}

	public void ItemSelect(JsonResponseHandler.delegateItemSelectComplete complete, JsonResponseHandler.delegateItemSelectError error)
	{
		Debug.Log("ItemSelect");
		JsonResponseHandler.Instance.jsonItemSelectComplete = complete;
		JsonResponseHandler.Instance.jsonItemSelectError = error;
		this.HttpRequestStart(JsonAction.ItemSelect); 
	}
	
	public void InviteInsert(string targetKakaoNo, string status, string itemCode,
							JsonResponseHandler.delegateInviteInsertComplete complete, JsonResponseHandler.delegateInviteInsertError error)
	{
		Debug.Log("InviteInsert");
		this.tempInviteInsertTargetKakaoNo = targetKakaoNo;
		this.tempInviteInsertStatus = status;
		this.tempInviteInsertItemCode = itemCode;
		JsonResponseHandler.Instance.jsonInviteInsertComplete = complete;
		JsonResponseHandler.Instance.jsonInviteInsertError = error;
		this.HttpRequestStart(JsonAction.InviteInsert); 
	}
	
	public void InviteSelect(JsonResponseHandler.delegateInviteSelectComplete complete, JsonResponseHandler.delegateInviteSelectError error)
	{
		Debug.Log("InviteSelect");
		JsonResponseHandler.Instance.jsonInviteSelectComplete = complete;
		JsonResponseHandler.Instance.jsonInviteSelectError = error;
		this.HttpRequestStart(JsonAction.InviteSelect); 
	}

	/// <summary>
	/// Reuses the InviteInsert status and seqNo fields. They are read only when HttpRequestStart
	/// builds the InviteUpdate form.
	/// </summary>
	public void InviteUpdate(string seqNo, string status, JsonResponseHandler.delegateInviteUpdateComplete complete, JsonResponseHandler.delegateInviteUpdateError error)
	{
		Debug.Log("InviteUpdate");		
		this.tempInviteInsertSeqNo = seqNo;
		this.tempInviteInsertStatus = status;
		
		JsonResponseHandler.Instance.jsonInviteUpdateComplete = complete;
		JsonResponseHandler.Instance.jsonInviteUpdateError = error;
		this.HttpRequestStart(JsonAction.InviteUpdate); 
	}
	
	/// <summary>
	/// The price is sent in the form but left out of the secKey; the hash covers only user id, coin
	/// and the purchase type.
	/// </summary>
	public void PurchaseInsert(string coin, string price, JsonResponseHandler.delegatePurchaseInsertComplete complete, JsonResponseHandler.delegatePurchaseInsertError error)
	{
		Debug.Log("PurchaseInsert");
		this.tempPurchaseInsertCoin = coin;
		this.tempPurchaseInsertPrice = price;
		
		JsonResponseHandler.Instance.jsonPurchaseInsertComplete = complete;
		JsonResponseHandler.Instance.jsonPurchaseInsertError = error;
		this.HttpRequestStart(JsonAction.PurchaseInsert); 
	}
	
	public void CurrentNoticeList(JsonResponseHandler.delegateCurrentNoticeListComplete complete, JsonResponseHandler.delegateCurrentNoticeListError error)
	{
		Debug.Log("CurrentNoticeList");		
		
		JsonResponseHandler.Instance.jsonCurrentNoticeListComplete = complete;
		JsonResponseHandler.Instance.jsonCurrentNoticeListError = error;
		this.HttpRequestStart(JsonAction.CurrentNoticeList); 
	}
	
	#endregion
	
	
	#region JSON REQUEST
	/// <summary>
	/// Builds the POST fields for one action and sends them through POST. Each branch sets url,
	/// adds its fields, and most add a secKey. The secKey is the SHA-1 string of the user id, then
	/// that action's own values, then JsonCommon.SECRET_KEY, concatenated in a fixed order.
	/// </summary>
	void HttpRequestStart(JsonAction action)
	{
		// Only one request may be pending. A second call shows the wait alert and returns without
		// sending, and the flag stays set until WaitForRequest gets a reply.
		if(JsonData.Instance.isHttpRequest)
		{
			//Is HTTP REQUEST
			GameObject alertViewPrefab = GlobalFunction.Instance.findAlertView();
			alertViewPrefab.GetComponent<AlertView>().showAlertView(AlertViewStyle.HttpRequest_Wait, alertViewClickButtonIndex);
            return;
		}
		
		JsonData.Instance.isHttpRequest = true;
		
		Dictionary<string, string> post = new Dictionary<string, string>();
		string url = string.Empty;
		if(action == JsonAction.GameInfo)
		{
			url = JsonCommon.URL_GameInfo;

			// Actions with no real input still send one placeholder pair, so the form always has a
			// field.
			post.Add("fake", "fake");
		}
		else if(action == JsonAction.UserInsert)
		{
			url = JsonCommon.URL_UserInsert;
			
			string device = string.Empty;
			string os = string.Empty;
			string version = string.Empty;
			
			// The hash input here is just user id followed by the secret, the same shape used by
			// UserUpdatePlayTime, UpdateUser, Withdraw, UserSelect and ItemSelect.
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);
			
			device = AndroidAPIManager.Instance.deviceToken;
			// The os string and the device and version values are fixed to the Android sources
			// regardless of platform.
			os = "Android";
			version = AndroidAPIManager.Instance.version;
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.name, KakaoGameUserInfo.Instance.nickname);
			post.Add(JsonCommon.User.device, device);
			post.Add(JsonCommon.User.os, os);
			post.Add(JsonCommon.User.version, version);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.UserUpdatePlayTime)
		{
			url = JsonCommon.URL_UserUpdatePlayTime;
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);
			
			// The play time is truncated to whole units of 60 and then increased by one, so the
			// value is never zero. For example, 125.7 gives 125 / 60 = 2, plus 1 = 3, and 0 gives
			// 1.
			int minute = ( (int)GlobalFunction.Instance.playTime / 60 ) + 1;
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.playTime, minute.ToString());
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.UpdateUser)
		{
			url = JsonCommon.URL_UpdateUser;
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.Withdraw)
		{
			url = JsonCommon.URL_Withdraw;
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.type, this.tempWithDrawType);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.UserMoneyUpdate)
		{
			url = JsonCommon.URL_UserMoneyUpdate;
			
			// The hash covers flower, coin and banana in that order, so changing the order of
			// either the hash input or the server's check breaks the match.
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonData.Instance.flower + JsonData.Instance.coin + JsonData.Instance.banana + JsonCommon.SECRET_KEY);
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.flower, JsonData.Instance.flower);
			post.Add(JsonCommon.User.coin, JsonData.Instance.coin);
			post.Add(JsonCommon.User.banana, JsonData.Instance.banana);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.UserSelect)
		{
			url = JsonCommon.URL_UserSelect;
			
			string device = string.Empty;
			device = AndroidAPIManager.Instance.deviceToken;			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);

			// Sends "login" until a notice list has been loaded into JsonData, and "read" after
			// that.
			string typeString = JsonData.Instance.noticeList == null ? "login" : "read";			
			Debug.Log("typeString : " + typeString);
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.device, device);
			post.Add(JsonCommon.User.type, typeString);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.ItemInsert)
		{
			string level1 = string.Empty;
			string level2 = string.Empty;
			
			// Substring(0, 1) throws on an empty code and a null code throws before it, so
			// ItemInsert needs a code of at least one character.
			string firstText = this.tempItemInsertItemCode.Substring(0, 1);

			// Chooses the starting levels: A0001 gets 1/1 and C0001 gets 1/0. Any other code
			// starting with "B" gets 0/0, and everything else gets -1/0.
			if(this.tempItemInsertItemCode.Equals(JsonCommon.Item.itemCodeA0001))
			{
				level1 = "1";
				level2 = "1";
			}
			else if(this.tempItemInsertItemCode.Equals(JsonCommon.Item.itemCodeC0001))
			{
				level1 = "1";
				level2 = "0";
			}
			else if(firstText.Equals("B"))
			{
				level1 = "0";
				level2 = "0";
			}
			else
			{
				level1 = "-1";
				level2 = "0";
			}
				
			url = JsonCommon.URL_ItemInsert;
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.Item.itemCode, this.tempItemInsertItemCode);
			post.Add(JsonCommon.Item.itemName, JsonData.Instance.getItemCodeToString(this.tempItemInsertItemCode));
			post.Add(JsonCommon.Item.level1, level1);
			post.Add(JsonCommon.Item.level2, level2);
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + this.tempItemInsertItemCode + JsonCommon.SECRET_KEY);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.ItemUpdate)
		{
			url = JsonCommon.URL_ItemUpdate;

			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			// The seqNo comes from JsonData's item lookup for this code and is looked up again for
			// the secKey below, so both must agree.
			post.Add(JsonCommon.Item.seqNo, JsonData.Instance.getItemCodeToSeqNo(this.tempItemUpdateItemCode));
			post.Add(JsonCommon.Item.itemCode, this.tempItemUpdateItemCode);
			post.Add(JsonCommon.Item.itemName, JsonData.Instance.getItemCodeToString(this.tempItemUpdateItemCode));
			post.Add(JsonCommon.Item.level1, this.tempItemUpdateLevel1);
			post.Add(JsonCommon.Item.level2, this.tempItemUpdateLevel2);
			post.Add(JsonCommon.Item.status, JsonData.Instance.getItemCodeToStatus(this.tempItemUpdateItemCode));		
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonData.Instance.getItemCodeToSeqNo(this.tempItemUpdateItemCode) + this.tempItemUpdateItemCode + this.tempItemUpdateLevel1 + this.tempItemUpdateLevel2 + JsonCommon.SECRET_KEY);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.ItemSelect)
		{
			url = JsonCommon.URL_ItemSelect;
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);
			
			post.Add(JsonCommon.User.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.User.secKey, secKey);
		}
		else if(action == JsonAction.InviteInsert)
		{
			url = JsonCommon.URL_InviteInsert;

			post.Add(JsonCommon.Invite.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.Invite.targetKakaoNo, this.tempInviteInsertTargetKakaoNo);
			post.Add(JsonCommon.Invite.status, this.tempInviteInsertStatus);
			post.Add(JsonCommon.Invite.itemCode, this.tempInviteInsertItemCode);
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + this.tempInviteInsertTargetKakaoNo + this.tempInviteInsertStatus + JsonCommon.SECRET_KEY);
			post.Add(JsonCommon.Invite.secKey, secKey);
		}
		else if(action == JsonAction.InviteSelect)
		{
			url = JsonCommon.URL_InviteSelect;
			
			post.Add(JsonCommon.Invite.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			// Asks for page 1 with a page size of 10000, in effect one page holding all matching
			// invites, filtered by status1 "A".
			post.Add(JsonCommon.Invite.status1, "A");
			post.Add(JsonCommon.Invite.pageNo, "1");
			post.Add(JsonCommon.Invite.pageSize, "10000");

			long seconds = KakaoGameInfo.Instance.invitation_interval;
			// Integer division turns the interval into whole days, dropping any remainder. For
			// example, 604800 gives 7 and 86399 gives 0.
			seconds = seconds / 60 / 60 / 24;
			
			post.Add(JsonCommon.Invite.inviteCoolTime, seconds.ToString());
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + JsonCommon.SECRET_KEY);
			
			post.Add(JsonCommon.Invite.secKey, secKey);
		}
		else if(action == JsonAction.InviteUpdate)
		{
			url = JsonCommon.URL_InviteUpdate;

			post.Add(JsonCommon.Invite.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.Invite.seqNo, this.tempInviteInsertSeqNo);
			post.Add(JsonCommon.Invite.status, this.tempInviteInsertStatus);
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + this.tempInviteInsertSeqNo + JsonCommon.SECRET_KEY);
			
			post.Add(JsonCommon.Invite.secKey, secKey);
		}
		else if(action == JsonAction.PurchaseInsert)
		{
			string platform = string.Empty;
			string os = string.Empty;
			
			// Platform, os, the "P" type and the "KRW" currency are fixed values, and the same "P"
			// is built into the secKey below.
			platform = "google";
			os = "android";
			
			url = JsonCommon.URL_PurchaseInsert;
			
			post.Add(JsonCommon.Purchase.kakaoNo, KakaoGameUserInfo.Instance.user_id);
			post.Add(JsonCommon.Purchase.coin, this.tempPurchaseInsertCoin);
			post.Add(JsonCommon.Purchase.type, "P");
			post.Add(JsonCommon.Purchase.platform, platform);
			post.Add(JsonCommon.Purchase.price, this.tempPurchaseInsertPrice);
			post.Add(JsonCommon.Purchase.currency, "KRW");
			post.Add(JsonCommon.Purchase.os, os);
			
			string secKey = GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + this.tempPurchaseInsertCoin + "P" + JsonCommon.SECRET_KEY);
			post.Add(JsonCommon.Invite.secKey, secKey);
		}
		else if(action == JsonAction.CurrentNoticeList)
		{
			url = JsonCommon.URL_CurrentNoticeList;

			post.Add("fake", "fake");
		}
		
		this.POST(url, post, action);
	}
	
	/// <summary>
	/// Turns the field dictionary into an encrypted WWWForm, posts it to url, and starts
	/// WaitForRequest for the reply. Keys are matched against the literal strings "kakaoNo" and
	/// "secKey", so the JsonCommon key constants must equal those literals for the encryption
	/// choice to apply.
	/// </summary>
	public void POST(string url, Dictionary<string, string> post, JsonAction action)
    {
		Debug.Log("POST ACTION : " + action.ToString());
		Debug.Log("URL : " + url);
		WWWForm form = new WWWForm();
        foreach(KeyValuePair<string, string> post_arg in post)
		{
			// Null or empty values are replaced by "fake" only for logging and for fields sent
			// unencrypted. Encrypted fields pass the original value to encrypted3Des.
			string tempSTR = (post_arg.Value == null || post_arg.Value == string.Empty) ? "fake" : post_arg.Value;
			Debug.Log(post_arg.Key + " : " + tempSTR);

			// For InviteSelect, only kakaoNo is encrypted and every other field, secKey included,
			// is sent as plain text.
			if(action == JsonAction.InviteSelect)
			{
				if(post_arg.Key == "kakaoNo")
				{
					form.AddField(post_arg.Key, GlobalFunction.Instance.encrypted3Des(post_arg.Value));
				}	
				else
				{
					form.AddField(post_arg.Key, tempSTR);
				}
			}
			else
			{
				// For every other action it is the reverse: secKey is sent as plain text and every
				// other field, placeholder pairs included, is encrypted.
				if(post_arg.Key == "secKey")
				{
					form.AddField(post_arg.Key, tempSTR);
				}	
				else
				{
					form.AddField(post_arg.Key, GlobalFunction.Instance.encrypted3Des(post_arg.Value));
				}
			}
           
		}
        
        // Supplying a form makes WWW send a POST. The coroutine runs on this component, so it
        // depends on the object surviving scene loads.
        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www, action));
    }
	
    /// <summary>
    /// Waits for the reply and dispatches by action. On a transport error, a missing value node, or
    /// an unhandled code it shows the HTTP error alert. On code 0 it stores the reply data where
    /// the action has any, sends an admin log for some actions, and calls the stored completion
    /// callback.
    /// </summary>
    private IEnumerator WaitForRequest(WWW www, JsonAction action)
    {
        yield return www;

		Debug.Log("action : " + action);

		// The flag is cleared before any parsing, so every outcome, errors included, allows the
		// next request.
		JsonData.Instance.isHttpRequest = false;
		
        if (www.error == null)
        {
            JSONNode requestResult = JSON.Parse(www.text);
			
			// The reply is expected to be a JSON object holding an integer "code" and a "value"
			// node. Only code 0 counts as success.
			int code = requestResult["code"].AsInt;
			
            JSONNode value = requestResult["value"]; 
            
			Debug.Log("WWW OK code : " + code);
			
			if(value != null)
			{
				if(code == 0)
				{
					if(action == JsonAction.GameInfo)
					{
						JsonData.Instance.setGameInfoFromJSON(value);
						
						JsonResponseHandler.Instance.jsonGameInfoComplete();
					}
					else if(action == JsonAction.UserInsert)
					{
						AdminLog.Instance.SendLog(LogType.FirstLogin, null);
						
						JsonResponseHandler.Instance.jsonUserInsertComplete();
					}
					else if(action == JsonAction.UserUpdatePlayTime)
					{ 
						AdminLog.Instance.SendLog(LogType.GamePlay, GlobalData.TOTAL_PLAY_SCORE.ToString());  
						JsonResponseHandler.Instance.jsonUserUpdatePlayTimeComplete();
					}
					else if(action == JsonAction.UpdateUser)
					{
						AdminLog.Instance.SendLog(LogType.ReJoin, null); 
						JsonResponseHandler.Instance.jsonUpdateUserComplete();
					}
					else if(action == JsonAction.Withdraw)
					{
						// The log entry depends on whether the stored type matches
						// JsonCommon.User.withdraw or cancel. Any other type logs nothing but
						// still completes.
						if( string.Equals(this.tempWithDrawType, JsonCommon.User.withdraw) ) 
						{
							AdminLog.Instance.SendLog(LogType.WithDrawRequest, null);
						}
						else if( string.Equals(this.tempWithDrawType, JsonCommon.User.cancel) ) 
						{
							AdminLog.Instance.SendLog(LogType.WithDrawCancel, null);
						}
						
						JsonResponseHandler.Instance.jsonWithdrawComplete();
					}
					else if(action == JsonAction.UserMoneyUpdate)
					{
						JsonResponseHandler.Instance.jsonUserMoneyUpdateComplete();
					}
					else if(action == JsonAction.UserSelect)
					{
						AdminLog.Instance.SendLog(LogType.Login, null);

						JsonData.Instance.setUserInfoFromJSON(value);
                    
						JsonResponseHandler.Instance.jsonUserSelectComplete();
					}
					else if(action == JsonAction.ItemInsert)
					{
						// ItemInsert and ItemUpdate both log as ItemAdd. The insert log carries
						// the code followed by ";1", and the update log carries both levels.
						AdminLog.Instance.SendLog(LogType.ItemAdd, this.tempItemInsertItemCode + ";1" );  
						JsonResponseHandler.Instance.jsonItemInsertComplete();
					}
					else if(action == JsonAction.ItemUpdate)
					{
						AdminLog.Instance.SendLog(LogType.ItemAdd, this.tempItemUpdateItemCode + ";level1=" + this.tempItemUpdateLevel1 + ";level2=" + this.tempItemUpdateLevel2);  
						
						JsonResponseHandler.Instance.jsonItemUpdateComplete();
					}
					else if(action == JsonAction.ItemSelect)
					{
						JsonData.Instance.setItemFromJSON(value);
						
						JsonResponseHandler.Instance.jsonItemSelectComplete();
					}
					else if(action == JsonAction.InviteInsert)
					{
						JsonResponseHandler.Instance.jsonInviteInsertComplete();
					}
					else if(action == JsonAction.InviteSelect)
					{
						JsonData.Instance.setInviteFromJSON(value);
						
						JsonResponseHandler.Instance.jsonInviteSelectComplete();
					}
					else if(action == JsonAction.InviteUpdate)
					{
						JsonResponseHandler.Instance.jsonInviteUpdateComplete();
					}
					else if(action == JsonAction.PurchaseInsert)
					{
						// Purchase completion is the only callback given an argument: the price
						// saved by PurchaseInsert.
						JsonResponseHandler.Instance.jsonPurchaseInsertComplete(this.tempPurchaseInsertPrice);
					}
					else if(action == JsonAction.CurrentNoticeList)
					{
						JsonData.Instance.setNoticeFromJSON(value);
						
						JsonResponseHandler.Instance.jsonCurrentNoticeListComplete();
					}
				}
				else if(code == 100)
				{
					// For PurchaseInsert, code 100 shows the HTTP error alert directly. For other
					// actions it goes through HttpRequestError, which shows the same alert and
					// also logs.
					if(action == JsonAction.PurchaseInsert)
					{
						GameObject alertViewPrefab = GlobalFunction.Instance.findAlertView();
						alertViewPrefab.GetComponent<AlertView>().showAlertView(AlertViewStyle.Http_Error, alertViewClickButtonIndex);						
					}
					else
					{
						Debug.LogError("code is 100");
						HttpRequestError();
					}
				}
				else if(code == 101)
				{
					// Code 101 is returned to the caller only for UserInsert, through its error
					// callback. Other actions treat it as a general error.
					if(action == JsonAction.UserInsert)
					{
						JsonResponseHandler.Instance.jsonUserInsertError("101");
					}
					else
					{
						Debug.LogError("code is 101");
						HttpRequestError();
					}
				}
				else if(code == 102)
				{
					// For InviteSelect, code 102 is silently accepted: no data is stored and
					// neither callback runs, while other actions treat it as an error.
					if(action == JsonAction.InviteSelect)
					{
					}
					else
					{
						Debug.LogError("code is 102");
						HttpRequestError();
					}
				}
				else
				{
					Debug.LogError("code is else");
					HttpRequestError();
				}
			}
			else
			{
				Debug.LogError("value is null");
				HttpRequestError();
			}
        }
        else
        {
			Debug.LogError("WWW Error: " + www.error);
			HttpRequestError();
        }    
    }	
	
	/// <summary>
	/// Shows the Http_Error alert. Choosing OK on it reloads the logo scene through
	/// alertViewClickButtonIndex.
	/// </summary>
	void HttpRequestError()
	{
		Debug.LogError("HttpRequestError");
		GameObject alertViewPrefab = GlobalFunction.Instance.findAlertView();
		alertViewPrefab.GetComponent<AlertView>().showAlertView(AlertViewStyle.Http_Error, alertViewClickButtonIndex);
	}

    /// <summary>
    /// Shared button handler for the wait and error alerts. Only OK on the Http_Error style acts,
    /// by loading the logo scene; the wait alert just closes.
    /// </summary>
    void alertViewClickButtonIndex(AlertView alertView)
    {
        Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
		if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK && alertView.alertViewStyle == AlertViewStyle.Http_Error)
		{
            Application.LoadLevel( GlobalData.SCENE_NAME_LOGO );
		}
    }
	#endregion
}
