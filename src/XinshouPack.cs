/*
 * Sells a one-time starter pack. The claim button logs the payment and requests
 * "newuser_gift_from_3". BuyXinshoulibaoSuccess, run once payment succeeds, grants the contents,
 * records the purchase in isXinshouPack, saves both stores and closes; MainSigin2's close path
 * reads that flag.
 */
using UnityEngine;

public class XinshouPack : MonoBehaviour
{
	public static XinshouPack _instance;
	public Transform But_GetReward;
	public Transform But_Close;


	private void Awake()
	{
		_instance = this;
	}


	void Start()
	{
		UIEventListener.Get(But_GetReward.gameObject).onClick = GetReward;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
	}


	private void GetReward(GameObject obj){
		Umeng.GA.Pay(3*100,Umeng.GA.PaySource.AppStore,"newuser_gift_from_3",1,3*100);
		Purchase.BuyItem ("newuser_gift_from_3");
	}

	/// <summary>
	/// Adds 2 to each of four items and 20 coins. Currencies go to PlayerPrefs, while the purchased
	/// flag goes through the file manager save.
	/// </summary>
	public void BuyXinshoulibaoSuccess(){
		AddGameProp(JsonCommon.Item.itemCodeB0001,2);
		AddGameProp(JsonCommon.Item.itemCodeB0002,2);
		AddGameProp(JsonCommon.Item.itemCodeB0003,2);
		AddGameProp(JsonCommon.Item.itemCodeB0004,2);
		JsonData.Instance.coin = "" + (int.Parse(JsonData.Instance.coin) + 20);
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		Manager._instance._titleOverlayCamera.displayState();
		Manager._instance._titleOverlayCamera.startMC.setItem();
		Manager._instance.pd.isXinshouPack = 1;
		Manager._instance.filedatamanager.saveShooterData();
		Close (null);
	}
	/// <summary>
	/// Adds addCount to the last matching entry's level and writes the result to every entry with
	/// the code; without a match nothing happens.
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
	/// Clears the check-in flag and destroys this dialog even when there is no title manager to
	/// handle the close.
	/// </summary>
	private void Close(GameObject obj){
		if(TitleNGUIManager._instance != null)
			TitleNGUIManager._instance.closeBtnPressed();
		GlobalData.isOnMainSigin = false;
		Destroy(gameObject);
	}
}
