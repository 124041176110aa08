/*
 * Runs a daily check-in dialog in which each of seven days offers three reward slots, shown one at
 * a time. Start advances the saved day counter. SetInfo then picks the current slot from the saved
 * slot order and claimed flags. Claiming credits flowers, coins or bananas, or starts a purchase
 * for the paid slot, while closing skips ahead. clickNum counts this session's skips and is added
 * to both the slot index and the saved claim count, so the dialog closes once claims plus skips
 * reach three.
 */
using UnityEngine;

public class MainSigin : MonoBehaviour
{
	public static MainSigin _instance;

	public Transform But_GetReward;
	public Transform But_Close;
	public UISprite sprite_Mianfei;
	public UISprite sprite_reward;
	public Transform MianfeiObj;
	public Transform FufeiObj;
	private string[] rewardName = {Localized.Instance.SIGINREWARDITEM_1,Localized.Instance.SIGINREWARDITEM_2,Localized.Instance.SIGINREWARDITEM_3
		,"FUFEI"};
	/// <summary>
	/// Rows are days 1 to 7, indexed by siginCount-1. Columns are reward slots, and each value
	/// picks the sprite family and credit branch: 0 flower, 1 coin, 2 banana, 3 the paid slot.
	/// </summary>
	private int[,] rewardNameID = {{0,2,3},{0,2,3},{1,2,3},{0,1,3}
		,{0,2,3},{0,1,3},{0,2,3}}; 
	/// <summary>
	/// Same layout as rewardNameID. Each count is both the amount credited and the sprite name
	/// suffix, and -1 marks the paid slot, where no count is used.
	/// </summary>
	private int[,] rewardCount = {{5,100,-1},{5,100,-1},{5,100,-1},{5,10,-1}
		,{5,100,-1},{5,10,-1},{5,100,-1}};

	/// <summary>
	/// Column order of today's three slots, read from saved data.
	/// </summary>
	private int[] rewardShunxu;
	/// <summary>
	/// Claimed flag per slot position, 0 meaning unclaimed.
	/// </summary>
	private int[] rewardIsGet;
	/// <summary>
	/// Slots skipped with the close button this session; every slot lookup is shifted forward by
	/// this count.
	/// </summary>
	private int clickNum = 0;

	/// <summary>
	/// Set only by the paid pack's success callback, so that GetReward marks the paid slot instead
	/// of starting another purchase.
	/// </summary>
	private bool isFufei = false;
	
	private void Awake()
	{
		_instance = this;
	}

	void Start () {
		GlobalData.isShowSigin = true;

		UIEventListener.Get(But_GetReward.gameObject).onClick = GetReward;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;

		initRewardInfo ();

		DoSigin ();

	}

	/// <summary>
	/// Both saved strings need at least three underscore-separated integers, or Parse or the
	/// indexing throws. Order values are stored 1-based, so "2_1_3" becomes {1,0,2}.
	/// </summary>
	private void initRewardInfo(){
		string[] a = (Manager._instance.pd.siginRewardShunxu).Split ('_');
		rewardShunxu = new int[]{int.Parse(a[0])-1,int.Parse(a[1])-1,int.Parse(a[2])-1};
		string[] b = (Manager._instance.pd.siginRewardIsGet).Split ('_');
		rewardIsGet = new int[]{int.Parse(b[0]),int.Parse(b[1]),int.Parse(b[2])};
	}

	/// <summary>
	/// Returns the number of claimed positions before the first unclaimed one, passing over an
	/// unclaimed first slot once anything was skipped. Flags 1_0_0 with no skips give 1. Flags
	/// 0_0_0 after one skip give 0, and callers add clickNum to reach position 1. All three claimed
	/// gives 0.
	/// </summary>
	private int getShowInfoUseId(){
		int tempId = 0;
		// Reloads the flags on every call so the result follows the latest save made by GetReward.
		string[] b = (Manager._instance.pd.siginRewardIsGet).Split ('_');
		rewardIsGet = new int[]{int.Parse(b[0]),int.Parse(b[1]),int.Parse(b[2])};
		for(int i= 0;i<3;i++){
			if(rewardIsGet[i] == 0){
				if(i == 0&&clickNum != 0)
					continue;
				else
					return tempId;
			}
			else 
			{
				tempId++;
			}
		}
		return 0;
	}

	/// <summary>
	/// Example: on day 4 with slot column 1, the type is 1 and the count 10, so the sprite is
	/// "Sigin_Reward_Jb_10". A paid type hides the free panel and shows the paid one.
	/// </summary>
	private void SetInfo(){
		int tempJiangliID = rewardNameID[Manager._instance.pd.siginCount-1 
		                                 ,rewardShunxu[getShowInfoUseId()+clickNum]];
		int tempJiangliCount = rewardCount[Manager._instance.pd.siginCount-1 
		                                   ,rewardShunxu[getShowInfoUseId()+clickNum]];
		// Stays empty for the paid type, so the hidden free sprite gets an empty name.
		string spriteName = string.Empty;
		MianfeiObj.gameObject.SetActive(true);
		FufeiObj.gameObject.SetActive(false);
		switch(tempJiangliID){
		case 0:
			spriteName = "Sigin_Reward_tl_"+tempJiangliCount;	
			break;
		case 1:
			spriteName = "Sigin_Reward_Jb_"+tempJiangliCount;
			break;
		case 2:
			spriteName = "Sigin_Reward_xj_"+tempJiangliCount;
			break;
		case 3:
			MianfeiObj.gameObject.SetActive(false);
			FufeiObj.gameObject.SetActive(true);
			break;
		}
		sprite_reward.spriteName = spriteName;
		sprite_reward.MakePixelPerfect();
	}
	/// <summary>
	/// Resolves the slot with the same index arithmetic as SetInfo, so the reward claimed is the
	/// one displayed.
	/// </summary>
	private void GetReward(GameObject obj){
		int tempJiangliID = rewardNameID[Manager._instance.pd.siginCount-1 
		                           ,rewardShunxu[getShowInfoUseId()+clickNum]];
		int tempJiangliCount = rewardCount[Manager._instance.pd.siginCount-1 
		                             ,rewardShunxu[getShowInfoUseId()+clickNum]];
		switch(tempJiangliID){
		case 3:
			// The first tap on the paid slot only starts the purchase and returns without marking
			// anything. The success callback comes back through here with isFufei set.
			if(!isFufei){
				Umeng.GA.Pay(3*100,Umeng.GA.PaySource.AppStore,"newuser_gift_from_3",1,3*100);
				Purchase.BuyItem ("newuser_gift_from_3");
				return;
			}
			break;
		case 0:
			JsonData.Instance.flower = "" + (int.Parse(JsonData.Instance.flower) + tempJiangliCount);
			PlayerPrefsX.SetString (Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData ());
			break;
		case 1:
			JsonData.Instance.coin = "" + (int.Parse(JsonData.Instance.coin) + tempJiangliCount);
			PlayerPrefsX.SetString (Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData ());
			break;
		case 2:
			JsonData.Instance.banana = "" + (int.Parse(JsonData.Instance.banana) + tempJiangliCount);
			PlayerPrefsX.SetString (Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData ());
			break;
		}
		// Picks the position to mark, normally the count of leading claimed slots. After skips it
		// uses the saved claim count plus skips instead; flags 0_0_0, siginRewardNum 0 and
		// clickNum 1 give position 1.
		int intnn = 0;
		for(int i = 0 ; i < 3; i++){
			if(rewardIsGet[i] != 0)
				intnn++;
			else{
				if(clickNum != 0){
					intnn = (Manager.instance.pd.siginRewardNum+clickNum);
				}
				break;
			}
		}
		rewardIsGet[intnn] = 1;
		Manager.instance.pd.siginRewardNum ++;
		Manager._instance.pd.siginRewardIsGet = rewardIsGet[0]
			+"_"+rewardIsGet[1]
				+"_"+rewardIsGet[2];
		// Saves the flags and claim count through the file manager, separately from the
		// PlayerPrefs save of currencies.
		Manager._instance.filedatamanager.saveShooterData ();
		// Claims plus skips reaching three leave no slot to show, so the dialog closes through the
		// title UI manager when one exists.
		if(Manager.instance.pd.siginRewardNum+clickNum >= 3){
			if(TitleNGUIManager._instance != null){
				GlobalData.isOnMainSigin = false;
				TitleNGUIManager._instance.closeBtnPressed();
			}
		}
		else{
			// SetInfo redraws the next slot and chooses the free or paid panel itself.
			if(rewardShunxu[Manager.instance.pd.siginRewardNum] == 3){
				SetInfo();
			}
			else{
				SetInfo();
			}
		}
		// Refreshes the overlay so the new totals show.
		Manager._instance._titleOverlayCamera.displayState();
	}
	/// <summary>
	/// Advances the day once per opening and wraps 7 back to 1, so siginCount-1 always indexes a
	/// table row; a stored 0 becomes 1. The timestamp format is one that SiginManager's
	/// DateTime.Parse reads back.
	/// </summary>
	private void DoSigin(){
		if(Manager._instance.pd.siginCount >= 7){
			Manager._instance.pd.siginCount = 1;	
		}
		else{
			Manager._instance.pd.siginCount ++;
		}
		Manager._instance.pd.siginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		Manager._instance.filedatamanager.saveShooterData();
		SetInfo ();
	}
	private void Close(GameObject obj){
		// Counting the skip before the check lets the close button end the dialog when claims plus
		// skips reach three; otherwise it moves to the next slot.
		clickNum++;
		GlobalData.isOnMainSigin = false;
		if(Manager.instance.pd.siginRewardNum+clickNum >= 3){
			if(TitleNGUIManager._instance != null){
				GlobalData.isOnMainSigin = false;
				TitleNGUIManager._instance.closeBtnPressed();
			}
		}
		else{
			if(rewardShunxu[Manager.instance.pd.siginRewardNum] == 3){
				SetInfo();
			}
			else{
				SetInfo();
			}
		}
	}

	/// <summary>
	/// Marks the paid slot through GetReward, then adds 2 to each of four items and 20 coins,
	/// saves, and refreshes the overlay and its item display.
	/// </summary>
	public void BuyXinshoulibaoSuccess(){
		isFufei = true;
		GetReward (null);
		AddGameProp(JsonCommon.Item.itemCodeB0001,2);
		AddGameProp(JsonCommon.Item.itemCodeB0002,2);
		AddGameProp(JsonCommon.Item.itemCodeB0003,2);
		AddGameProp(JsonCommon.Item.itemCodeB0004,2);
		JsonData.Instance.coin = "" + (int.Parse(JsonData.Instance.coin) + 20);
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		Manager._instance._titleOverlayCamera.displayState();
		Manager._instance._titleOverlayCamera.startMC.setItem();
	}
	/// <summary>
	/// Reads the level of the last entry with this code, then sets every entry with that code to
	/// that level plus addCount, so "3" plus 2 becomes "5". With no matching entry nothing changes,
	/// and changes stay in memory until the caller saves.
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
}
