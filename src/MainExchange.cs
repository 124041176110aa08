/*
 * Redeems a typed code for rewards. The Exchange button reads the input label and rejects any text
 * that is not only ASCII letters and digits. Otherwise it starts a coroutine that requests the
 * code from a web endpoint. The JSON reply's results field chooses the dialog. On "0", each
 * nonzero count under props is added to the player data, listed in the success message, and the
 * private data is saved to PlayerPrefsX. Every outcome is reported through showDialog, which
 * spawns the MainDialog prefab under this object's parent.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using UnityEngine;

public class MainExchange : MonoBehaviour
{
	public static MainExchange _instance;
	public Transform But_Close;
	public Transform But_Exchange;
	public Transform Input;

	/// <summary>
	/// Base address from the EXCHANGE_URL environment variable, with a fallback; the code is
	/// appended straight to its end, so the value must end where the code belongs.
	/// </summary>
	private  String url=Environment.GetEnvironmentVariable("EXCHANGE_URL") ?? "http://exchange.example/dongdong.do?codeid=";
	
	void Awake()
	{
		_instance = this;
	}
	
	void Start ()
	{
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
		UIEventListener.Get(But_Exchange.gameObject).onClick = DoExchange;
		
	}
	
	void DoExchange(GameObject obj)
	{
		String s=Input.FindChild("Label").GetComponent<UILabel>().text;
		
		// The anchors and + reject an empty string and any space or punctuation: "AB12" passes,
		// while "AB 12" or "" shows the format dialog. This means only letters and digits are ever
		// appended to the URL unescaped.
		string pattern="^[A-Za-z0-9]+$";  
		
		Regex r = new Regex(pattern);  
		         
		if(!r.IsMatch(s))  
		{
			showDialog(Localized.Instance.dialog_duihuamageshicuowu);
			return;
		}
		// Started by name, the same form the StopCoroutine("GetResData") calls inside it use.
		StartCoroutine("GetResData",s);
	}
	
	void showDialog (string ss)
	{
		GameObject go = Manager._instance.uimanager.ShowUIPrefab(Manager._instance.uimanager.MainDialog, "MainDialog", transform.parent, new Vector3(0.0f, 0.0f, -5.0f), true);

		if (go != null) {
			// The message is set only when the prefab was created and MainDialog has registered an
			// instance; otherwise the dialog shows without it.
			if (MainDialog._instance != null) {
				MainDialog._instance.SetInfo(ss, MainDialog.Flag.MAINEXCHANGE);
			}
		}
	}
	
	IEnumerator GetResData(String s)
	{
		WWW www = new WWW(url + s);
		
		yield return www;
		
		// A transport error ends the exchange with dialog_weizhicuowu, and no player data changes.
		if(www.error!=null)
		{
			showDialog(Localized.Instance.dialog_weizhicuowu);
			StopCoroutine("GetResData");
		}
		else if(www.isDone)
		{
			LitJson.JsonData jd1 =LitJson.JsonMapper.ToObject(www.text);
			
			string result=jd1["results"].ToString();
			if(result.Equals("0"))//code valid
			{
				LitJson.JsonData jd2=jd1["props"];
                
		        // A non-numeric field makes int.Parse throw here, before any counter is touched,
		        // so nothing is granted from a malformed reply.
		        int strength = int.Parse(jd2["strength"].ToString());
		        int dongcoin = int.Parse(jd2["dongcoin"].ToString());
		        int banana = int.Parse(jd2["banana"].ToString());
		        int shield = int.Parse(jd2["shield"].ToString());
		        int sprint = int.Parse(jd2["sprint"].ToString());
		        int addstrength = int.Parse(jd2["addstrength"].ToString());
		        int bananacap = int.Parse(jd2["bananacap"].ToString());
		        
		        String tsStr = Localized.Instance.dialog_duihuansuccess;
		        // Only zero is skipped, so negative counts are applied too. Example: strength 3
		        // with flower at "10" stores "13" and appends two spaces, the item name, X and 3
		        // to the message.
		        if (strength != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeD0001String +"X" + strength;
		        	JsonData.Instance.flower = (int.Parse(JsonData.Instance.flower) + strength).ToString();
		        }
		        if (dongcoin != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeD0003String +"X" + dongcoin;
		        	JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + dongcoin).ToString();
		        }
		        if (banana != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeD0002String +"X" + banana;
		        	JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana) + banana).ToString();
		        }
		        if (shield != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeB0001String +"X" + shield;
		        	// These four props go into the owned item list through AddGameProp rather than
		        	// the plain string counters.
		        	AddGameProp(JsonCommon.Item.itemCodeB0001,shield);
		        }
		        if (sprint != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeB0002String +"X" + sprint;
		        	AddGameProp(JsonCommon.Item.itemCodeB0002,sprint);
		        }
		        if (addstrength != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeB0003String +"X" + addstrength;
		        	AddGameProp(JsonCommon.Item.itemCodeB0003,addstrength);
		        }
		        if (bananacap != 0) {
					tsStr += "  "+ Localized.Instance.itemCodeB0004String +"X" + bananacap;
		        	AddGameProp(JsonCommon.Item.itemCodeB0004,bananacap);
		        }
                showDialog(tsStr);
				// Saved only on success and after every counter is updated, so the stored private
				// data includes all granted items.
				PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA,UserUpdate.Instance.getPrivateData());
                
			}
			else if(result.Equals("1"))//code does not exist
			{
				showDialog(Localized.Instance.dialog_duihuamabucunzai);
				StopCoroutine("GetResData");
			}
			else if(result.Equals("2"))//code has expired
			{
				showDialog(Localized.Instance.dialog_duihuamaguoqi);
				StopCoroutine("GetResData");
			}
			else{
				showDialog(Localized.Instance.dialog_weizhicuowu);
				StopCoroutine("GetResData");
			}
		}
	}
	/// <summary>
	/// Reads level1 from the last entry matching the code as the base, then writes base+addCount
	/// into every matching entry; for example, "2" plus 5 becomes "7". Null entries are skipped,
	/// and with no match nothing is written.
	/// </summary>
	void AddGameProp(string curItemName,int addCount){
		int p=0;
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++)
		{
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null) {
				continue;		
			}
 			if (curItemName.Equals(item.itemCode))
			{
				p=int.Parse(item.level1);
			}

		}
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++)
		{
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null) {
				continue;		
			}
			if (curItemName.Equals(item.itemCode))
			{
				item.level1 =string.Format("{0}",p+addCount);
			}
		}

	}
	void Close (GameObject obj)
	{
		// Closing is left to TitleNGUIManager; without its instance, the button does nothing.
		if (TitleNGUIManager._instance != null) {
			TitleNGUIManager._instance.closeBtnPressed();
		}
	}
}
