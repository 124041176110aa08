/*
 * Shows a purchase prompt for unlocking a role or weapon, or for levelling up all roles or
 * weapons, chosen by the model, id and temp values given to SetInfo. SetInfo picks the description
 * and price sprites and keeps the three values. Buy reads them to choose a store product, logs
 * most purchases to Umeng, requests the purchase and then closes. Closing destroys the dialog, so
 * each prompt is created, set up through SetInfo and used once.
 */
using UnityEngine;

public class UnlockBuyDialog : MonoBehaviour
{
	public static UnlockBuyDialog _instance;

	public Transform But_OK;
	public Transform But_Close;

	public UISprite info;
	public UISprite price;

	/// <summary>
	/// Model 1 shows role sprites, 2 weapon sprites and 3 the all-role level-up; id and temp pick
	/// the variant.
	/// </summary>
	private int model;
	private int id;
	private int temp;

	private void Awake()
	{
		_instance = this;
		// Set in Awake so the flag holds from the moment the dialog exists.
		GlobalData.isOnUnlockbuydialog = true;
	}
	
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(But_OK.gameObject).onClick = Buy;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
	}

	/// <summary>
	/// Must run before OK is tapped; otherwise all three fields stay 0 and Buy matches nothing but
	/// still closes. Model 1, id 1, temp 3 gives "newbuyrole_3" and "rmb_8". Unlisted combinations
	/// keep the prefab's sprites.
	/// </summary>
	public void SetInfo(int m,int i,int t){
		model = m;
		id = i;
		temp = t;
		if(model == 1){
			if(id == 1){
				info.spriteName = "newbuyrole_"+temp;
				switch(temp){
				case 1:
					price.spriteName = "rmb_3";
					break;
				case 2:
					price.spriteName = "rmb_5";
					break;
				case 3:
					price.spriteName = "rmb_8";
					break;
				case 4:
					price.spriteName = "rmb_12";
					break;
				}
			}else if(id == 2){
				info.spriteName = "newbuyrole_3";
				price.spriteName = "rmb_8";
			}
		}else if(model == 2){
			if(id == 1){
				// The weapon sprite follows the current weapon code, and only C0002 and C0003 get
				// a price sprite.
				info.spriteName = "newbuyweapon_"+JsonData.Instance.curWeapon;
				if(JsonData.Instance.curWeapon.Equals("C0002")){
					price.spriteName = "rmb_2";
				}else if(JsonData.Instance.curWeapon.Equals("C0003")){
					price.spriteName = "rmb_5";
				}
			}else if(id == 3){
				info.spriteName = "allweaponlevelup";
				price.spriteName = "rmb_6";
			}
		}else if(model == 3){
			// Hides the title screen's more button while this prompt is up; Close shows it again
			// for model 3.
			TitleNGUIManager._instance.setMoreBut(false);
			info.spriteName = "allrolelevelup";
			price.spriteName = "rmb_20";
		}
		info.MakePixelPerfect();
	}

	/// <summary>
	/// Repeats SetInfo's branching over the stored fields to pick the product ID. Close follows
	/// immediately, so the dialog never waits for the store result.
	/// </summary>
	private void Buy(GameObject obj){
		if(model == 1){
			if(id == 1){
				switch(temp){
				case 1:
					Umeng.GA.Pay(3*100,Umeng.GA.PaySource.AppStore,"unlock_wood_from_3",1,3*100);
					Purchase.BuyItem ("unlock_wood_from_3");
					break;
				case 2:
					Umeng.GA.Pay(5*100,Umeng.GA.PaySource.AppStore,"unlock_toy_from_5",1,5*100);
					Purchase.BuyItem ("unlock_toy_from_5");
					break;
				case 3:
					Umeng.GA.Pay(8*100,Umeng.GA.PaySource.AppStore,"unlock_pink_from_8",1,8*100);
					Purchase.BuyItem ("unlock_pink_from_8");
					break;
				case 4:
					Umeng.GA.Pay(12*100,Umeng.GA.PaySource.AppStore,"unlock_ping_from_12",1,12*100);
					Purchase.BuyItem ("unlock_ping_from_12");
					break;
				}
			}else if(id == 2){
				Purchase.BuyItem ("unlock_pink_from_8");
			}
		}else if(model == 2){
			if(id == 1){
				if(JsonData.Instance.curWeapon.Equals("C0002")){
					Umeng.GA.Pay(2*100,Umeng.GA.PaySource.AppStore,"unlock_coconut_from_2",1,2*100);
					Purchase.BuyItem ("unlock_coconut_from_2");
				}else if(JsonData.Instance.curWeapon.Equals("C0003")){
					Umeng.GA.Pay(5*100,Umeng.GA.PaySource.AppStore,"unlock_stone_from_5",1,5*100);
					Purchase.BuyItem ("unlock_stone_from_5");
				}
			}else if(id == 3){
				// Every listed weapon code maps to the same product; any other code requests
				// nothing.
				switch(JsonData.Instance.curWeapon){
				case "C0001":
					Umeng.GA.Pay(6*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_banana_from_6",1,6*100);
					Purchase.BuyItem ("onekey_fulllevel_for_banana_from_6");
					break;
				case "C0002":
					Umeng.GA.Pay(6*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_banana_from_6",1,6*100);
					Purchase.BuyItem ("onekey_fulllevel_for_banana_from_6");
					break;
				case "C0003":
					Umeng.GA.Pay(6*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_banana_from_6",1,6*100);
					Purchase.BuyItem ("onekey_fulllevel_for_banana_from_6");
					break;
				}
			}
		}else if(model == 3){
			// Ids 0 to 4 all request the same product; other ids request nothing.
			switch(id){
			case 0:
				Umeng.GA.Pay(12*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_monkey_from_20",1,12*100);
				Purchase.BuyItem ("onekey_fulllevel_for_monkey_from_20");
				break;
			case 1:
				Umeng.GA.Pay(12*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_monkey_from_20",1,12*100);
				Purchase.BuyItem ("onekey_fulllevel_for_monkey_from_20");
				break;
			case 2:
				Umeng.GA.Pay(12*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_monkey_from_20",1,12*100);
				Purchase.BuyItem ("onekey_fulllevel_for_monkey_from_20");
				break;
			case 3:
				Umeng.GA.Pay(12*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_monkey_from_20",1,12*100);
				Purchase.BuyItem ("onekey_fulllevel_for_monkey_from_20");
				break;
			case 4:
				Umeng.GA.Pay(12*100,Umeng.GA.PaySource.AppStore,"onekey_fulllevel_for_monkey_from_20",1,12*100);
				Purchase.BuyItem ("onekey_fulllevel_for_monkey_from_20");
				break;
			}
		}
		Close (null);			
	}

	/// <summary>
	/// Does nothing while the overlay camera reference is null, leaving the dialog open. Otherwise
	/// it restores the more button for model 3, notifies Manager and destroys the dialog through
	/// the static instance.
	/// </summary>
	private void Close(GameObject obj){
		if(Manager._instance._titleOverlayCamera != null){
			if(model == 3)
				TitleNGUIManager._instance.setMoreBut(true);
			Manager._instance.setIsOnUnlockbuydialog();
			Destroy(_instance.gameObject);
		}
	}
}
