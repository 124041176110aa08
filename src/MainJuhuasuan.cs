/*
 * Shows a paid bundle offer. OK reports the payment through Umeng.GA.Pay and starts purchase
 * cost_effective_from_5. The public AddJuhuasuan adds 5000 banana and 60 coin, saves the private
 * data, and closes through the title overlay camera.
 */
using UnityEngine;

public class MainJuhuasuan : MonoBehaviour
{
	public static MainJuhuasuan _instance;
	public Transform But_OK;
	public Transform But_Close;

	void Awake()
	{
		_instance = this;
	}
	
	void Start ()
	{
		UIEventListener.Get(But_OK.gameObject).onClick = Buy;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;

	}
	void Buy(GameObject obj){
		Umeng.GA.Pay(500, Umeng.GA.PaySource.AppStore, "cost_effective_from_5", 1, 500);	
		Purchase.BuyItem("cost_effective_from_5");
	}
	public void AddJuhuasuan(){
		JsonData.Instance.banana=(int.Parse(JsonData.Instance.banana)+5000)+"";	
		JsonData.Instance.coin=(int.Parse(JsonData.Instance.coin)+60)+"";
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA,UserUpdate.Instance.getPrivateData());
		
		Close(null);
	}
	void Close (GameObject obj)
	{
		if(Manager._instance._titleOverlayCamera!=null)
			Manager._instance._titleOverlayCamera.titleNGUIManager.closeBtnPressed();
	}

}
