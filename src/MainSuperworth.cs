/*
 * Offers one paid bundle. OK logs the payment to Umeng and starts the store purchase of
 * "hyper_gift_from_10". BuySuccess, called once payment succeeds, adds 50 coins and 5 levels to
 * every owned item, saves and closes.
 */
using UnityEngine;

public class MainSuperworth : MonoBehaviour
{
	public static MainSuperworth _instance;

	public Transform But_OK;
	public Transform But_Close;

	private void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(But_OK.gameObject).onClick = BuySuperworth;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
	}

	private void BuySuperworth(GameObject obj){
		Umeng.GA.Pay(10*100,Umeng.GA.PaySource.AppStore,"hyper_gift_from_10",1,10*100);
		Purchase.BuyItem ("hyper_gift_from_10");
	}

	public void BuySuccess(){
		JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + 50).ToString();
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++) {
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null)
				continue;
			// Every non-null entry's level1 must be an integer string, or Parse throws partway
			// through with earlier entries already raised.
			item.level1 = string.Format("{0}", int.Parse(item.level1) + 5);
		}

		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());

		if(TitleNGUIManager._instance != null)
			TitleNGUIManager._instance.closeBtnPressed();
	}

	private void Close(GameObject obj){
		if(TitleNGUIManager._instance != null)
			TitleNGUIManager._instance.closeBtnPressed();
	}
}
