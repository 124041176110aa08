/*
 * Sends one logged event to a server for each AdminLog object. SendLog builds a form from the
 * current user's id, the event type and a comment, encrypts the values and posts it. The object
 * then destroys its own GameObject when the request finishes or fails. It also destroys itself at
 * once when the login mode is not the one the code checks for. LogType holds the codes passed as
 * the type.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;


/// <summary>
/// String codes for the type argument of SendLog, which both encrypts the code and hashes it into
/// the check field.
/// </summary>
public class LogType{

	public static readonly string Login = "001";
	public static readonly string LogOut = "002";
	public static readonly string GamePlay = "003";	//result
	public static readonly string BananaCharge = "004";
	public static readonly string BananaUse = "005";
	public static readonly string ItemAdd = "006";
	public static readonly string CoinCharge = "007";
	public static readonly string CoinUse = "008";
	
	public static readonly string FirstLogin = "010";
	
	public static readonly string WithDrawRequest = "110";
	public static readonly string WithDrawCancel = "111";
	public static readonly string ReJoin = "112";
	

}

public class AdminLog : MonoBehaviour {
	
	private static AdminLog _instance = null;
	public static AdminLog Instance
	{
		get
		{
			// Every read creates a new GameObject with its own AdminLog, so each SendLog call runs
			// on a separate object that lives only for its one request.
			_instance = new GameObject("AdminLog").AddComponent(typeof(AdminLog)) as AdminLog;
			return _instance;
		}
	}
	
	
	
	public AdminLog SendLog(string type, string comment){
		
		LogInsert(type, comment);
		
		return this;
	}
	
	private void LogInsert(string type, string comment){
		Debug.Log("LogInsert "+type.ToString());
		
		if(JsonData.Instance.loginMode == LoginMode.Kakao)
		{

		
		// The check field is the SHA-1 of user id, type and a shared key, joined in that order. A
		// null comment is replaced by a fixed placeholder.
		Dictionary<string, string> dictionary = new Dictionary<string, string> ()
	        {
				{JsonCommon.Log.kakaoNo, KakaoGameUserInfo.Instance.user_id},
		        {JsonCommon.Log.type, type},
				{JsonCommon.Log.comment, (comment == null)?"fake":comment},
				{JsonCommon.User.secKey, GlobalFunction.Instance.GetSHA1HashString(KakaoGameUserInfo.Instance.user_id + type + JsonCommon.SECRET_KEY)}
	        };

		
		WWWForm form = new WWWForm(); 
		foreach (KeyValuePair<string, string> pair in dictionary) {
			Debug.Log(pair.Key+" : "+pair.Value);
			// Only the entry whose key text is "secKey" is added in plain form; every other value
			// goes through encrypted3Des, which encrypts and URL-escapes it.
			if(pair.Key =="secKey") form.AddField(pair.Key, pair.Value);
			else form.AddField(pair.Key, GlobalFunction.Instance.encrypted3Des(pair.Value) ) ;
		}
		
		WWW www = new WWW(JsonCommon.URL_LogInsert, form);
		// The coroutine runs on this component, so it stops if the GameObject is destroyed before
		// the reply arrives.
		StartCoroutine(HttpLogRequest(www));
			
		}else{
			DestroyGameObject();
		}
		
	}
	
	IEnumerator HttpLogRequest(WWW www)	{
		yield return www;
		
		// A transport error and a nonzero "code" in the JSON reply end the same way, in
		// HttpRequestError, which destroys the object just as success does.
		if(www.error == null){
			JSONNode requestResult = JSON.Parse (www.text);
			int code = requestResult["code"].AsInt;
			Debug.Log("WWW Log Write code : "+code);
			
			if(code == 0){
				HttpRequestSuccess();
				
			}else{
				Debug.LogError("Log Write code not zero");
				HttpRequestError();
			}
			
		}else{	
			Debug.LogError("WWW Log Error: "+www.error);
			
			HttpRequestError();
		}
	}
	
	private void HttpRequestSuccess(){
		Debug.LogError("HttpRequestSuccess");
		
		DestroyGameObject();
	}
	
	private void HttpRequestError(){
		Debug.LogError("HttpRequestError");
		
		DestroyGameObject();
	}
	
	private void DestroyGameObject(){
		Debug.Log("RemoveGameObject");
		Destroy(this.gameObject);
	}
}
