/*
 * Runs the title scene. Start logs the stored player stats for non-China logins, forces portrait
 * mode, links the overlay UI back to this object and starts looping music. startGame updates local
 * counters, then chains two coroutines that show the loading screen after 0.5 s and start loading
 * the game scene one second later. Until loading starts, Update watches heart regeneration for
 * signed-in users and asks Kakao for fresh user info once the interval has passed. The completion
 * callback either redraws the UI (timer refresh) or starts the game (any other request).
 */
using UnityEngine;
using System.Collections;

public class Ctitle : MonoBehaviour {
	public Transform myUICam;
	public titleOverlayCamera myUI;
	public Transform stage;
	public AudioClip snd_bg;
	
	private float curSpendTime = 0.0f;
	
	public Material eyeMat;
	Clist myList;
	
	/// <summary>
	/// Time left until the next heart, in the units returned by ConvertToTimestamp.
	/// </summary>
	double checkRegenTime;
	/// <summary>
	/// Set once the load chain begins, which stops heart polling in Update.
	/// </summary>
	bool isStartLoad;
	/// <summary>
	/// Marks a request started by the heart timer. It keeps Update from resending every frame and
	/// tells onGameUserInfoComplete to redraw the UI instead of starting the game.
	/// </summary>
	bool isRefreshUserData;

	// Use this for initialization
	void Start () {
		// China logins skip the push-info request and the stats log.
		if(JsonData.Instance.loginMode == LoginMode.China)
		{
			
		}
		else
		{
			AndroidAPIManager.Instance.getPushInfo();
			
			Debug.Log( string.Format( "totalPlay : {0}\n / totalDis : {1}\n / highScore : {2}\n / highDis : {3}\n / curCharacter : {4}\n / curCharacterIntValue : {5}\n / curWeapon : {6}\n / curWeaponIntValue : {7}\n / mission : {8}\n / weeklyDis : {9}\n / dailyCount : {10}\n / dailyDate : {11}\n / dailyCheck : {12}\n / inviteReceive : {13}\n / inviteLastDate : {14}\n",
				JsonData.Instance.totalPlay,
				JsonData.Instance.totalDis,
				JsonData.Instance.highScore,
				JsonData.Instance.highDis,
				JsonData.Instance.curCharacter,
				JsonData.Instance.curCharacterIntValue,
				JsonData.Instance.curWeapon,
				JsonData.Instance.curWeaponIntValue,
				JsonData.Instance.mission,
				JsonData.Instance.weeklyDis,
				JsonData.Instance.dailyCount,
				JsonData.Instance.dailyDate,
				JsonData.Instance.dailyCheck,
				JsonData.Instance.inviteReceive,
				JsonData.Instance.inviteLastDate
				) );
		}
		
		Screen.orientation = ScreenOrientation.Portrait;
		
		myUI = (titleOverlayCamera)myUICam.GetComponent("titleOverlayCamera");
		myUI.main = this;
		bgPlay();
	}	
	
	/// <summary>
	/// Returns from the ranking view by re-subscribing OnDownE, showing the stage and overlay, and
	/// disabling myList.
	/// </summary>
	public void rankBackClick(int id){
		Debug.Log("back");
		Gesture.onDownE+=OnDownE;
		stage.gameObject.SetActive(true);
		myUI.overlay.visible = true;
		if(myList) myList.enabled = false;
	}

	public void bgPlay(){
		playBG(snd_bg);
	}
	
	void OnGUI() {
	}
	
	public void onMovie(){
		audio.Stop();
		Application.LoadLevel("moveScene");
	}
	
	public void goCharStore(){
		audio.Stop();
		Application.LoadLevel("charStore");
	}
	
	void OnEnable(){
		
	}

	public void OnDisable(){
		
	}	
	private void OnDownE(Vector2 pos){
		
	}
	
	public void tt(){
		Debug.Log("tt");
	}
	
	public void onStore(){
	}
	public void offStore(){
	}
	private void storeDown(Vector2 pos){
	}
	private void storeDrag(DragInfo dragInfo){
	}
	private void storeUp(Vector2 pos){
	}
	
	/// <summary>
	/// Counts a play, uses one flower when there is any ("3" becomes "2", "0" stays "0"), and saves
	/// private data locally before the scene changes.
	/// </summary>
	public void startGame(){
		Debug.Log("startGame !!");
		
		JsonData.Instance.totalPlay++;
		
		if(int.Parse(JsonData.Instance.flower) > 0){
			JsonData.Instance.flower = (int.Parse(JsonData.Instance.flower) - 1).ToString();
		}
		
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		
		audio.Stop();
		StartCoroutine("waitAndLoading", 0.5f);
		GlobalData.isPlayedGame = true;
	}

	/// <summary>
	/// First step of the load chain: it removes the title UI, shows the loading screen through
	/// Cloading, then schedules waitAndLoad, so loading begins about 1.5 s after startGame.
	/// </summary>
	IEnumerator waitAndLoading(float wTime){
		yield return new WaitForSeconds(wTime);
		
		isStartLoad = true;
		myUI.removeUI();
		
		Cloading loader = (Cloading)myUI.GetComponent("Cloading");
		loader.makeLoading(false);
		
		StartCoroutine("waitAndLoad", 1f);
		StopCoroutine("waitAndLoading");
	}

	IEnumerator waitAndLoad(float wTime){
		yield return new WaitForSeconds(wTime);
		Application.LoadLevelAsync(GlobalData.SCEN_NAME_DOONGDOONG);		
		StopCoroutine("waitAndLoad");
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is checked before the loading and login checks, so it works in every state.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Purchase.ExitGame();
		}
		
		if(!isStartLoad)
		{
			if(JsonData.Instance.loginMode == LoginMode.Guest)
			{
				return;
			}
			
			// Polling runs only below rechargeable_heart and with a regen start time set. For
			// example, start 1000, interval 600 and now 1700 give -100, so user info is requested
			// once; with now 1500 the result is 100 and nothing happens.
			if(KakaoGameUserInfo.Instance.heart < KakaoGameInfo.Instance.rechargeable_heart)
			{
				if(KakaoGameUserInfo.Instance.heart_regen_starts_at != 0)
				{
					checkRegenTime = KakaoGameUserInfo.Instance.heart_regen_starts_at + KakaoGameInfo.Instance.heart_regen_interval - GlobalFunction.Instance.ConvertToTimestamp(System.DateTime.Now);
					if(checkRegenTime <= 0 && !isRefreshUserData)
					{
						checkRegenTime = 0;
						isRefreshUserData = true;
						LoadGameUserInfo();
					}
				}
			}
		}
	}
	
	private void alertViewClickButtonIndex(AlertView alertView)
	{
		Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
		
		// Only OK on an Escape-style alert quits; other buttons and styles do nothing.
		if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK)
		{
			if(alertView.alertViewStyle == AlertViewStyle.Escape)
			{
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Plays only when sound is enabled; otherwise nothing changes.
	/// </summary>
	public void playBG(AudioClip clip){
		if(GlobalFunction.Instance.isSound){
			audio.clip = clip; 
			audio.loop = true;
			audio.Play();
		}
	}
	
	/// <summary>
	/// The result arrives through onGameUserInfoComplete or onGameUserInfoError.
	/// </summary>
	public void LoadGameUserInfo()
	{
		if(JsonData.Instance.loginMode == LoginMode.Guest)
		{
			return;
		}
		
		KakaoNativeExtension.Instance.loadGameUserInfo(
			new KakaoResponseHandler.delegateLoadGameUserInfoComplete(onGameUserInfoComplete),
			new KakaoResponseHandler.delegateLoadGameUserInfoError(onGameUserInfoError)
		);
	}
	
	/// <summary>
	/// Clears the refresh flag before reloading, so the completion that follows takes the
	/// start-game path.
	/// </summary>
	private void onUseHeartComplete()
	{
		Debug.Log("onUseHeartComplete");
		isRefreshUserData = false;
		LoadGameUserInfo();
	}
	
	private void onUseHeartError(string status, string message)
	{
		Debug.Log("onUseHeartError ! status : " + status + ", message : " + message);
	}
	
	private void onGameUserInfoComplete()
	{
		Debug.Log("onGameUserInfoComplete");
		
		string returnStr = string.Empty;
		string user_id = KakaoGameUserInfo.Instance.user_id;
		string nickname = KakaoGameUserInfo.Instance.nickname;
		string profile_image_url = KakaoGameUserInfo.Instance.profile_image_url;
		string message_blocked = KakaoGameUserInfo.Instance.message_blocked ? "true" : "false";
		string exp = KakaoGameUserInfo.Instance.exp.ToString();
		string heart = KakaoGameUserInfo.Instance.heart.ToString();
		string heart_regen_starts_at = KakaoGameUserInfo.Instance.heart_regen_starts_at.ToString();
		// Byte payloads are decoded as UTF-8; missing payloads stay null.
		string publicData = KakaoGameUserInfo.Instance.publicData == null ? null : System.Text.Encoding.UTF8.GetString(KakaoGameUserInfo.Instance.publicData);
		string privateData = KakaoGameUserInfo.Instance.privateData == null ? null : System.Text.Encoding.UTF8.GetString(KakaoGameUserInfo.Instance.privateData);
		string message_count = KakaoGameUserInfo.Instance.message_count.ToString();
		
		if(user_id != null && user_id.Length > 0)
		{
			returnStr += "user_id : "; returnStr += user_id; returnStr += "\n";
		}
		
		if(nickname != null && nickname.Length > 0)
		{
			returnStr += "nickname : "; returnStr += nickname; returnStr += "\n";
		}
		
		if(profile_image_url != null && profile_image_url.Length > 0)
		{
			returnStr += "profile_image_url : "; returnStr += profile_image_url; returnStr += "\n";
		}
		
		if(exp != null && exp.Length > 0)
		{
			returnStr += "exp : "; returnStr += exp; returnStr += "\n";
		}
		
		if(heart != null && heart.Length > 0)
		{
			returnStr += "heart : "; returnStr += heart; returnStr += "\n";
		}
		
		if(message_blocked != null && message_blocked.Length > 0)
		{
			returnStr += "message_blocked : "; returnStr += message_blocked; returnStr += "\n";
		}
		
		if(heart_regen_starts_at != null && heart_regen_starts_at.Length > 0)
		{
			returnStr += "heart_regen_starts_at : "; returnStr += heart_regen_starts_at; returnStr += "\n";
		}
		
		if(publicData != null && publicData.Length > 0)
		{
			returnStr += "publicData : "; returnStr += publicData; returnStr += "\n";
		}
		
		if(privateData != null && privateData.Length > 0)
		{
			returnStr += "privateData : "; returnStr += privateData; returnStr += "\n";
		}
		
		if(message_count != null && message_count.Length > 0)
		{
			returnStr += "message_count : "; returnStr += message_count; returnStr += "\n";
		}
		
		Debug.Log("onGameUserInfoComplete : \n" + returnStr);
		
		// Server private data replaces local data unless it is null, empty or exactly the literal
		// compared here.
		if(privateData != null && !privateData.Equals(string.Empty) && !privateData.Equals("money|1200"))
		{
			UserUpdate.Instance.setPrivateDataToSingleTonData(privateData);	
		}
		
		// On a timer refresh only the displayed state is redrawn. Otherwise it counts a play and
		// starts the load chain, without startGame's flower and local-save steps.
		if(isRefreshUserData)
		{
			this.myUI.displayState();
			isRefreshUserData = false;
		}
		else
		{
			JsonData.Instance.totalPlay++;
			audio.Stop();
			StartCoroutine("waitAndLoading", 0.5f);
		}
	}
	
	/// <summary>
	/// Only logged; isRefreshUserData keeps its value.
	/// </summary>
	private void onGameUserInfoError(string status, string message)
	{
		Debug.Log("onGameUserInfoError ! status : " + status + ", message : " + message);
	}
}
