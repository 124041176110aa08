/*
 * Builds the mission panel: seven mission tracks, each a row of tiers with a progress state, a
 * threshold, a reward count and a reward type held in parallel arrays. Start hooks the close
 * button and runs CheckUpdateInfo, which unlocks tiers whose thresholds are met by the distances
 * and levels in JsonData, then LoadItem spawns one cell per track showing the first claimable
 * tier, else the first locked one, else the last. A click on an enabled receive button reads the
 * reward from the button's name, adds it to JsonData, marks the tier claimed in pd, saves both
 * stores and rebuilds the grid.
 */
using UnityEngine;

public class MainMission : MonoBehaviour {
	public static MainMission _instance;
	
	public Transform But_Close;
	public Transform Grid;
	public Transform MissionCell;
	
	/// <summary>
	/// Field initialisers read these from pd when the component is created, so Manager._instance.pd
	/// must already exist then.
	/// </summary>
	int[] missionInfo_1 = Manager._instance.pd.missionInfo_1;		//分数
	int[] missionInfo_2 = Manager._instance.pd.missionInfo_2;		//最高分
	int[] missionInfo_3 = Manager._instance.pd.missionInfo_3;		//角色等级
	int[] missionInfo_4 = Manager._instance.pd.missionInfo_4;		//角色強力
	int[] missionInfo_5 = Manager._instance.pd.missionInfo_5;		//武器等级
	int[] missionInfo_6 = Manager._instance.pd.missionInfo_6;		//武器攻撃
	int[] missionInfo_7 = Manager._instance.pd.missionInfo_7;		//武器射速
	
	/// <summary>
	/// Index k of each need, count and type array describes tier k of the matching missionInfo
	/// array, so the lengths must agree, five for this track.
	/// </summary>
	int[] missionNeed_1 = new int[]{42,100,200,500,40000};
	int[] missionRewardCount_1 = new int[]{100,500,1000,10,100};
	int[] missionRewardType_1 = new int[]{1,1,1,2,2};					//1表示banana   2表示金币
	
	int[] missionNeed_2 = new int[]{500,1000,1500,2000,3000};
	int[] missionRewardCount_2 = new int[]{100,500,1000,10,100};
	int[] missionRewardType_2 = new int[]{1,1,1,2,2};
	
	int[] missionNeed_3 = new int[]{5,10,15,20,30};
	int[] missionRewardCount_3 = new int[]{100,500,1000,10,100};
	int[] missionRewardType_3 = new int[]{1,1,1,2,2};
	
	int[] missionNeed_4 = new int[]{5,10,15,20,30};
	int[] missionRewardCount_4 = new int[]{100,500,1000,10,100};
	int[] missionRewardType_4 = new int[]{1,1,1,2,2};
	
	int[] missionNeed_5 = new int[]{2,3};
	int[] missionRewardCount_5 = new int[]{500,100};
	int[] missionRewardType_5 = new int[]{1,2};
	
	int[] missionNeed_6 = new int[]{1,2,3};
	int[] missionRewardCount_6 = new int[]{500,1000,100};
	int[] missionRewardType_6 = new int[]{1,1,2};
	
	int[] missionNeed_7 = new int[]{1,2,3};
	int[] missionRewardCount_7 = new int[]{500,1000,100};
	int[] missionRewardType_7 = new int[]{1,1,2};
	
	/// <summary>
	/// Icons are indexed by reward type minus one; button sprite 0 is the disabled look that
	/// GetReward treats as nothing to claim, sprite 1 the enabled one.
	/// </summary>
	string[] rewardiconspname = new string[]{"ico_banana_comp", "ico_coin_comp"};
	string[] getrewardbutspname = new string[]{"btn_missioncomp_none_china", "btn_missioncomp_on_china"};
	
	void Awake () {
		_instance = this;
	}
	
	void Start () {
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
		// CheckUpdateInfo ends in LoadItem, so this both refreshes states and builds the grid.
		CheckUpdateInfo();
	}
	
	
	/*
	 每进入一次主界面就判断要不要做该值为0的条目 
	 凡是设为－1的，表示未达标
	 凡是为１表示已领取 
	 为０的表示doing 
	 一进来检查所有条目,把可以通过的通过,准备要做的doing 
	*/
	private void CheckUpdateInfo(){
		//处理No.1任务
		int totaldistance = JsonData.Instance.totalDis;
		// Only -1 entries move to 0, so claimed tiers stay 1; with totalDis 150 and all tiers at
		// -1, tiers 0 and 1 (42 and 100) become 0.
		for (int i=0; i<missionNeed_1.Length; i++){
			if(totaldistance >= missionNeed_1[i] && missionInfo_1[i] == -1){			//如果已经达标并且开始没有做
				missionInfo_1[i] = 0;
			}
		}
		
		//处理No.2任务
		int highdistance = JsonData.Instance.highDis;
		for (int i=0; i<missionNeed_2.Length; i++){
			if(highdistance >= missionNeed_2[i] && missionInfo_2[i] == -1){			//如果已经达标并且开始没有做
				missionInfo_2[i] = 0;
			}
		}
		
		int charac_level1 = 0;
		int charac_level2 = 0;
		JsonData.Item temp = null;
		// Every owned character is checked, so a tier unlocks if any one character reaches it;
		// null slots are skipped.
		for(int i=0; i<JsonData.Instance.arrayHaveCharacter.Count; i++)
		{
			temp = JsonData.Instance.arrayHaveCharacter[i];
			if(temp == null){
				continue;
			}
			
			// Levels are stored as strings and parsed here; non-numeric text throws.
			charac_level1 = int.Parse(temp.level1);
			charac_level2 = int.Parse(temp.level2);
			
			//处理No.3任务
			for (int j=0; j<missionNeed_3.Length; j++){
				if(charac_level1 >= missionNeed_3[j] && missionInfo_3[j] == -1){			//如果已经达标并且开始没有做
					missionInfo_3[j] = 0;
				}
			}
			
			//处理No.4任务
			for (int k=0; k<missionNeed_4.Length; k++){
				if(charac_level2 >= missionNeed_4[k] && missionInfo_4[k] == -1){			//如果已经达标并且开始没有做
					missionInfo_4[k] = 0;
				}
			}
		}
		
		// Weapon slots 0, 1 and 2 feed tracks 5, 6 and 7 by their level1 only, so arrayHaveWeapon
		// needs at least three items.
		JsonData.Item temp0 = JsonData.Instance.arrayHaveWeapon[0];
		JsonData.Item temp1 = JsonData.Instance.arrayHaveWeapon[1];
		JsonData.Item temp2 = JsonData.Instance.arrayHaveWeapon[2];
		int weapon_level1 	= int.Parse(temp0.level1);
		int weapon_level2 	= int.Parse(temp1.level1);
		int weapon_level3 	= int.Parse(temp2.level1);
		
		//处理No.5任务
		for (int k=0; k<missionNeed_5.Length; k++){
			if(weapon_level1 >= missionNeed_5[k] && missionInfo_5[k] == -1){			//如果已经达标并且开始没有做
				missionInfo_5[k] = 0;
			}
		}
		
		//处理No.6任务
		for (int k=0; k<missionNeed_6.Length; k++){
			if(weapon_level2 >= missionNeed_6[k] && missionInfo_6[k] == -1){			//如果已经达标并且开始没有做
				missionInfo_6[k] = 0;
			}
		}
		
		//处理No.7任务
		for (int k=0; k<missionNeed_7.Length; k++){
			if(weapon_level3 >= missionNeed_7[k] && missionInfo_7[k] == -1){			//如果已经达标并且开始没有做
				missionInfo_7[k] = 0;
			}
		}
		
		LoadItem();
	}
	
	private void LoadItem(){
		int[] tempInfo = null;
		int[] tempRewardType = null;
		int[] tempRewardCount = null;
		string[] tempTitle = null;
		string[] tempContent = null;
		// One cell per track; the name i, 0 to 6, is what GetReward later reads from the button's
		// parent to pick the track.
		for(int i=0; i<7; i++){
			Transform tempItem = (Transform)Instantiate(MissionCell);
			tempItem.parent = Grid;
			tempItem.localScale = new Vector3(1, 1, 1);
			tempItem.localPosition = new Vector3(0, 0, -1);
			tempItem.name = i + "";
			
			// All receive buttons share GetReward; the button is renamed below to carry its
			// reward.
			UIEventListener.Get(tempItem.FindChild("button_receive").gameObject).onClick = GetReward;
			
			switch(i+1){
			case 1:
			{
				tempInfo 			= missionInfo_1;
				tempRewardType 		= missionRewardType_1;
				tempRewardCount 	= missionRewardCount_1;
				tempTitle 			= Localized.Instance.mission_title_1;
				tempContent 		= Localized.Instance.mission_contents_1;
				break;
			}
			case 2:
			{
				tempInfo			= missionInfo_2;
				tempRewardType 		= missionRewardType_2;
				tempRewardCount 	= missionRewardCount_2;
				tempTitle 			= Localized.Instance.mission_title_2;
				tempContent 		= Localized.Instance.mission_contents_2;
				break;
			}
			case 3:
			{
				tempInfo			= missionInfo_3;
				tempRewardType 		= missionRewardType_3;
				tempRewardCount 	= missionRewardCount_3;
				tempTitle 			= Localized.Instance.mission_title_3;
				tempContent 		= Localized.Instance.mission_contents_3;
				break;
			}
			case 4:
			{
				tempInfo			= missionInfo_4;
				tempRewardType 		= missionRewardType_4;
				tempRewardCount 	= missionRewardCount_4;
				tempTitle 			= Localized.Instance.mission_title_4;
				tempContent 		= Localized.Instance.mission_contents_4;
				break;
			}
			case 5:
			{
				tempInfo			= missionInfo_5;
				tempRewardType 		= missionRewardType_5;
				tempRewardCount 	= missionRewardCount_5;
				tempTitle 			= Localized.Instance.mission_title_5;
				tempContent 		= Localized.Instance.mission_contents_5;
				break;
			}
			case 6:
			{
				tempInfo			= missionInfo_6;
				tempRewardType 		= missionRewardType_6;
				tempRewardCount 	= missionRewardCount_6;
				tempTitle 			= Localized.Instance.mission_title_6;
				tempContent 		= Localized.Instance.mission_contents_6;
				break;
			}
			case 7:
			{
				tempInfo			= missionInfo_7;
				tempRewardType 		= missionRewardType_7;
				tempRewardCount 	= missionRewardCount_7;
				tempTitle 			= Localized.Instance.mission_title_7;
				tempContent 		= Localized.Instance.mission_contents_7;
				break;
			}}
			
			//flag: 1 表示全部通过    0 表示有可领取的条目 -1 表示没有通过但是还没激活该任务
			int flag = 1;
			for(int k=0; k < tempInfo.Length; k++){
				if(tempInfo[k] == 0){										//发现有一个是做的状态 就说明不全是through
					flag = 0;
					break;
				}
				if(tempInfo[k] == -1){
					flag = -1;												//如果flag经过的状态是 －1 表示该任务还没有激活
				}
			}
			
			if(flag == -1){
				for(int k=0; k < tempInfo.Length; k++){
					if(tempInfo[k] == -1){					//发现了还未激活的数据
						// Shows the first locked tier with the disabled button.
						tempItem.FindChild("icon_reward").GetComponent<UISprite>().spriteName = rewardiconspname[tempRewardType[k] - 1];
						tempItem.FindChild("label_title").GetComponent<UILabel>().text = tempTitle[k];
						tempItem.FindChild("label_contents").GetComponent<UILabel>().text = tempContent[k];
						tempItem.FindChild("label_count").GetComponent<UILabel>().text = tempRewardCount[k] + "";
						tempItem.FindChild("button_receive").FindChild("Background").GetComponent<UISprite>().spriteName = getrewardbutspname[0];
						// Placeholder name; GetReward returns on the disabled sprite before
						// parsing it.
						tempItem.FindChild("button_receive").name = "0" + "|" +  "0" + "|" +  0 + "";
						break;
					}	
				}
			}
			if(flag == 0){
				for(int k=0; k < tempInfo.Length; k++){
					if(tempInfo[k] == 0){					//发现了可领取的数据
						tempItem.FindChild("icon_reward").GetComponent<UISprite>().spriteName = rewardiconspname[tempRewardType[k] - 1];
						tempItem.FindChild("label_title").GetComponent<UILabel>().text = tempTitle[k];
						tempItem.FindChild("label_contents").GetComponent<UILabel>().text = tempContent[k];
						tempItem.FindChild("label_count").GetComponent<UILabel>().text = tempRewardCount[k] + "";
						tempItem.FindChild("button_receive").FindChild("Background").GetComponent<UISprite>().spriteName = getrewardbutspname[1];
						// Name is type|count|tier; tier 1 of track 1 ready gives "1|500|1".
						tempItem.FindChild("button_receive").name = tempRewardType[k] + "" + "|" +  tempRewardCount[k] + "" + "|" +  k + "";
						break;
					}	
				}
			}
			if(flag == 1){
				// Every tier claimed: the last tier is shown with the disabled button.
				tempItem.FindChild("icon_reward").GetComponent<UISprite>().spriteName = rewardiconspname[tempRewardType[tempInfo.Length-1] - 1];
				tempItem.FindChild("label_title").GetComponent<UILabel>().text = tempTitle[tempInfo.Length-1];
				tempItem.FindChild("label_contents").GetComponent<UILabel>().text = tempContent[tempInfo.Length-1];
				tempItem.FindChild("label_count").GetComponent<UILabel>().text = tempRewardCount[tempInfo.Length-1] + "";
				tempItem.FindChild("button_receive").FindChild("Background").GetComponent<UISprite>().spriteName = getrewardbutspname[0];
				tempItem.FindChild("button_receive").name = "0" + "|" +  "0" + "|" +  0 + "";
			}
		}
		
		// Asks the NGUI grid to lay out the new cells.
		Grid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/*
	 领取界面item对象的名称分为三部分
	 第一部分表示　icon 类型 分香蕉和金币 1，2
	 第二部分表示该类型该条目的奖励数量
	 第三部分表示在该任务完成状态的数组中的下标号
	*/
	private void GetReward(GameObject obj){
		string tempButtonSpName = obj.transform.FindChild("Background").GetComponent<UISprite>().spriteName;
		// Disabled button: nothing to claim.
		if(tempButtonSpName.Equals(getrewardbutspname[0])){
			return;
		}
		
		string[] strs = obj.name.Split('|');
		string type = strs[0];
		int reward = int.Parse(strs[1]);
		
		//加香蕉
		 if(type.Equals("1")){
		 	// Banana and coin counts are kept as strings, so each is parsed, increased and stored
		 	// back as text.
		 	JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana) + reward) + "";
		 }
		//加金币
		 else{
		 	JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + reward) + "";
		 }
		
		// Persists the updated JsonData through PlayerPrefsX before the mission state is saved to
		// file.
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		
		//更新 
		int index = int.Parse(obj.transform.parent.name);
		switch(index){
		case 0:{
			// Marks the tier claimed and hands the array back to pd, which saveShooterData below
			// writes out.
			missionInfo_1[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_1 = missionInfo_1;
			break;
		}
		case 1:{
			missionInfo_2[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_2 = missionInfo_2;
			break;
		}
		case 2:{
			missionInfo_3[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_3 = missionInfo_3;
			break;
		}
		case 3:{
			missionInfo_4[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_4 = missionInfo_4;
			break;
		}
		case 4:{
			missionInfo_5[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_5 = missionInfo_5;
			break;
		}
		case 5:{
			missionInfo_6[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_6 = missionInfo_6;
			break;
		}
		case 6:{
			missionInfo_7[int.Parse(strs[2])] = 1;
			Manager._instance.pd.missionInfo_7 = missionInfo_7;
			break;
		}
		}
		
		Manager._instance.filedatamanager.saveShooterData();
		
		// The old cells are cleared and all seven rebuilt from fresh state so the claimed tier
		// moves on.
		ClearGrid();
		CheckUpdateInfo();
		Manager._instance._titleOverlayCamera.displayState();
		showDialog(Localized.Instance.MISSION_TAKE_COMPLETE);
	}
	
	private void ClearGrid(){
		Grid.GetComponent<UIGrid>().repositionNow = true;
		// Destroy takes effect at the end of the frame, so childCount does not shrink during this
		// loop and each old cell is reached.
		for(int i = 0; i < Grid.childCount; i++)
		{
			Destroy(Grid.GetChild(i).gameObject);
		}
		Grid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	private void showDialog(string ss)
	{
		GameObject prefab_messageBox = Manager._instance.uimanager.ShowUIPrefab(Manager._instance.uimanager.MainDialog, "MainDialog", 
		    	                                                                    transform.parent, new Vector3(0, 0, -10), true);
		    	                                                                     
		    	// The message is set only when the prefab was created and the dialog has
		    	// registered its instance.
		    	if (prefab_messageBox != null && MainDialog._instance != null){
					MainDialog._instance.SetInfo(ss, MainDialog.Flag.MAINMISSION);
    	}
	}
	
	/**************************界面操作**********************************/
	public void Close(GameObject obj){
		// Without a TitleNGUIManager the close click does nothing.
		if(TitleNGUIManager._instance != null){
			TitleNGUIManager._instance.closeBtnPressed();
		}
	}
}
