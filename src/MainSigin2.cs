/*
 * Shows a seven-day check-in board: past days are marked, the next day's frame flashes, and one
 * button claims that day's fixed reward. siginCount runs 0 to 6 here and is both the number of
 * days claimed and the reward selector. SiginOver advances it, stamps the time, saves and shows a
 * confirmation dialog whose button closes the board. The two public purchase callbacks credit
 * larger amounts and finish the day the same way.
 */
using UnityEngine;

public class MainSigin2 : MonoBehaviour
{
	public static MainSigin2 _instance;

	public Transform But_Close;
	public Transform But_GetReward;
	/// <summary>
	/// Holds children named "1" to "7", one per day; ShanshuoObj uses the same names.
	/// </summary>
	public Transform DangbanObj;
	public Transform ShanshuoObj;
	public Transform _Dialog;
	public Transform _DialogButton;
	/// <summary>
	/// The next day's flashing sprite, assigned in SetInfo and toggled by DoShanshuoEffect.
	/// </summary>
	private UISprite shanshuo;
	private int shanshuoNum = 1;
	
	private void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start(){
		GlobalData.isShowSigin = true;

		UIEventListener.Get(But_GetReward.gameObject).onClick = GetReward;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
		UIEventListener.Get(_DialogButton.gameObject).onClick = Close;

		SetInfo ();
	}

	/// <summary>
	/// Marks days 1 to siginCount, hides every flash child, then flashes child siginCount+1. With
	/// siginCount 2, days "1" and "2" are marked and "3" flashes. siginCount must stay 0 to 6 so
	/// that named child exists.
	/// </summary>
	private void SetInfo(){
		_Dialog.gameObject.SetActive (false);
		for(int i = 0;i < 7; i++){
			if(Manager._instance.pd.siginCount > i)
				DangbanObj.FindChild ((i+1).ToString ()).gameObject.SetActive (true);
			else
				DangbanObj.FindChild ((i+1).ToString ()).gameObject.SetActive (false);
			ShanshuoObj.FindChild ((i+1).ToString ()).gameObject.SetActive (false);
		}

		ShanshuoObj.FindChild ((Manager._instance.pd.siginCount+1).ToString ()).gameObject.SetActive (true);
		shanshuo = ShanshuoObj.FindChild ((Manager._instance.pd.siginCount+1).ToString ()).GetComponent<UISprite>();
		// Toggles every 0.3 seconds, starting immediately, until SiginOver cancels it.
		InvokeRepeating("DoShanshuoEffect",0f,0.3f);
	}
	/// <summary>
	/// Alternates between the sprites ending in 1 and 2.
	/// </summary>
	private void DoShanshuoEffect(){
		if(shanshuoNum == 1){
			shanshuoNum = 2;
		}
		else{
			shanshuoNum = 1;
		}
		shanshuo.spriteName = "Effect_shankuang_"+shanshuoNum;
		shanshuo.MakePixelPerfect();
	}

	private void GetReward(GameObject obj){

		// Day index 0 to 6 picks a fixed reward, and every branch ends in SiginOver, so the day
		// advances before the currencies are saved below.
		switch(Manager._instance.pd.siginCount){
		case 0:
			JsonData.Instance.flower = "" + (int.Parse(JsonData.Instance.flower) + 5);
			SiginOver();
			break;
		case 1:
			AddGameProp(JsonCommon.Item.itemCodeB0002,2);
			SiginOver();
			break;
		case 2:
			JsonData.Instance.banana = "" + (int.Parse(JsonData.Instance.banana) + 200);
			SiginOver();
			break;
		case 3:
			JsonData.Instance.flower = "" + (int.Parse(JsonData.Instance.flower) + 10);
			SiginOver();
			break;
		case 4:
			JsonData.Instance.coin = "" + (int.Parse(JsonData.Instance.coin) + 18);
			SiginOver();
			break;
		case 5:
			AddGameProp(JsonCommon.Item.itemCodeB0001,2);
			SiginOver();
			break;
		case 6:
			JsonData.Instance.coin = "" + (int.Parse(JsonData.Instance.coin) + 32);
			SiginOver();
			break;
		}
		// Saves currencies after SiginOver has already saved check-in progress through the file
		// manager.
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
	}
	/// <summary>
	/// Writes the last matching entry's level plus addCount to every entry with the code; with no
	/// match the list is unchanged.
	/// </summary>
	private void AddGameProp(string curItemName, int addCount) {
		int curLevel = 0;
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++) {
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null)
				continue;
			
			if (curItemName.Equals(item.itemCode)) {
				curLevel = int.Parse(item.level1);
			}
		}
		
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++) {
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null)
				continue;
			
			if (curItemName.Equals(item.itemCode)) {
				item.level1 = string.Format("{0}", curLevel + addCount);
			}
		}
	} 

	/// <summary>
	/// Purchase-completion entry points: they credit, save, then finish the day like a free claim.
	/// </summary>
	public void BuyBananaAtSigin(){
		JsonData.Instance.banana = "" + (int.Parse(JsonData.Instance.banana) + 50000);
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		SiginOver ();
	}
	public void BuyCoinAtSigin(){
		JsonData.Instance.coin = "" + (int.Parse(JsonData.Instance.coin) + 140);
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		SiginOver ();
	}

	/// <summary>
	/// Wraps 6 back to 0 so the next SetInfo still finds a child from "1" to "7". It stores the
	/// claim count and time that SiginManager's daily check reads, then shows the confirmation.
	/// </summary>
	private void SiginOver(){
		CancelInvoke("DoShanshuoEffect");
		if(Manager._instance.pd.siginCount >= 6)
			Manager._instance.pd.siginCount = 0;
		else
			Manager._instance.pd.siginCount ++;

		Manager._instance.pd.siginRewardNum = 1;
		Manager._instance.pd.siginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		Manager._instance.filedatamanager.saveShooterData();

		_Dialog.gameObject.SetActive (true);
	}

	private void Close(GameObject obj){
		// Both branches clear the check-in flags and leave through the title UI manager when it
		// exists.
		GlobalData.isShowSigin = false;
		if(Manager._instance.pd.isXinshouPack == 0){
			int carrier = Purchase.getCarrier();
			if(TitleNGUIManager._instance != null){
				GlobalData.isOnMainSigin = false;
				TitleNGUIManager._instance.closeBtnPressed();
			}
		}
		else{
			if(TitleNGUIManager._instance != null){
				GlobalData.isOnMainSigin = false;
				TitleNGUIManager._instance.closeBtnPressed();
			}
		}
	}
}
