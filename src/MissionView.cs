/*
 * Builds the mission list from a progress string in JsonData.Instance.mission, made of key=status
 * pairs joined by '&', one pair per row of GlobalData.missionData. On enable the string is parsed
 * into GlobalData.missionIsComplete, and in-progress rows whose goal is now met are upgraded. If
 * the string is missing or has the wrong pair count, missionDataUpdate pads it with MISSION_ING
 * pairs, saves it and tries again. Saving goes to the server for LoginMode.Kakao and to local
 * prefs otherwise. A successful parse rebuilds the grid of cells and the ongoing/complete label.
 */
using UnityEngine;

public class MissionView : MonoBehaviour {

	public GameObject missionCell;
	public GameObject labelMissionOnGoing;
	
	public Ctitle titleScript;
	
	public GameObject labelTitle;
	public GameObject labelMessage;
	public GameObject labelMissionTitle;
	

	void OnEnable()
	{
		// The labels are filled from Localized every time the panel is enabled, not once.
		labelTitle.GetComponent<UILabel>().text = Localized.Instance.MISSION_UI_TITLE;
		labelMessage.GetComponent<UILabel>().text = Localized.Instance.MISSION_UI_MESSAGE;	
		labelMissionTitle.GetComponent<UILabel>().text = Localized.Instance.MISSION_UI_MISSION_TITLE;
		
		if(JsonData.Instance.loginMode == LoginMode.Kakao)
		{
			// With no season score (no score entries, or the first one is zero), weeklyDis is
			// reset to 0 and the user record is pushed. The list is then built only from the
			// success callback.
			if(KakaoGameUserInfo.Instance.scores.Count == 0 || KakaoGameUserInfo.Instance.scores[0].season_score == 0)
			{
				JsonData.Instance.weeklyDis = 0;
				UserUpdate.Instance.userUpdateForKakao(0,userUpdateSuccessForKakao, userUpdateFailForKakao);
			}
			else
			{
				// When parsing fails, missionDataUpdate repairs the string and comes back through
				// setMissionIsComplete.
				if(setMissionIsComplete() == true)
					initMissionTableView();
				else
					missionDataUpdate();
			}
		}
		else
		{
			if(setMissionIsComplete() == true)
				initMissionTableView();
			else
				missionDataUpdate();
		}
	}
	
	private void initMissionTableView()
	{
		// 테이블 뷰 다 날리고 다시 만든다.
		foreach (Transform child in gameObject.GetComponent<UIGrid>().transform)
		{
			Destroy(child.gameObject);
		}
		
		gameObject.GetComponent<UIGrid>().transform.DetachChildren();
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		// Row i of missionData lines up with entry i of missionIsComplete, which
		// setMissionIsComplete has just filled.
		for(int i=0; i<GlobalData.missionCount; i++ )
		{
			string missionString = GlobalData.missionData[i, 0];
			string missionTitle = GlobalData.missionData[i, 1];
			string missionContents = GlobalData.missionData[i, 2];
			string missionReward = GlobalData.missionData[i, 3];
			string missionCount = GlobalData.missionData[i, 4];
			
			GameObject newCell =  Instantiate(missionCell,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			newCell.transform.parent = this.transform;
			newCell.transform.localScale = new Vector3(1f, 1f, 1f);
			
			GameObject labelTitle = newCell.transform.FindChild("label_title").gameObject;
			// NGUI markup: a hex colour tag and underline around the title, with [-] restoring the
			// previous colour.
			labelTitle.GetComponent<UILabel>().text = string.Format("[263652][u]{0}[/u][-]",missionTitle);
			
			GameObject labelContents = newCell.transform.FindChild("label_contents").gameObject;
			labelContents.GetComponent<UILabel>().text = missionContents;
			
			GameObject iconReward = newCell.transform.FindChild("icon_reward").gameObject;
			// Any reward code other than D0002 gets the coin icon.
			iconReward.GetComponent<UISprite>().spriteName = (missionReward == JsonCommon.Item.itemCodeD0002) ? "ico_banana_comp" : "ico_coin_comp";

			GameObject labelCount = newCell.transform.FindChild("label_count").gameObject;
			// Shows the count with group separators, so "10000" becomes "X 10,000" under a
			// comma-grouping culture.
			labelCount.GetComponent<UILabel>().text = string.Format("X {0:n0}",int.Parse(missionCount));

			GameObject butRec = newCell.transform.FindChild("button_receive").gameObject;
			// MissionRecBtn parses this name back as the row index.
			butRec.name = missionString;
			
			GameObject bg = butRec.transform.FindChild("Background").gameObject;
			GameObject ck = butRec.transform.FindChild("Checkmark").gameObject;
			
			// A MISSION_ALREADY_REWARD row does not set the toggle, so it keeps the value from the
			// cell prefab.
			if(GlobalData.missionIsComplete[i] == GlobalData.MISSION_ING)
			{
				// 「미완료」
				butRec.GetComponent<UIToggle>().value = false;
			}
			else if(GlobalData.missionIsComplete[i] == GlobalData.MISSION_COMPLETE)
			{
				// 「완료」
				butRec.GetComponent<UIToggle>().value = true;
			}
			else if(GlobalData.missionIsComplete[i] == GlobalData.MISSION_ALREADY_REWARD)
			{
				// 「수령완료」
			}
			
			if(JsonData.Instance.loginMode == LoginMode.China)
			{
				newCell.transform.FindChild("bg_reward").GetComponent<UISprite>().spriteName = "missioncopm_txt_bg_china";
				 bg.transform.GetComponent<UISprite>().spriteName = "btn_missioncomp_none_china";
				ck.transform.GetComponent<UISprite>().spriteName = "btn_missioncomp_on_china";
			}
			else
			{
				newCell.transform.FindChild("bg_reward").GetComponent<UISprite>().spriteName = "missioncopm_txt_bg";
				 bg.transform.GetComponent<UISprite>().spriteName = "btn_missioncomp_none";
				ck.transform.GetComponent<UISprite>().spriteName = "btn_missioncomp_on";
			}
			
			Debug.Log(string.Format("title:{0} / contents:{1} / reward:{2} / count:{3} / isComplete:{4}",missionTitle, missionContents, missionReward,missionCount,GlobalData.missionIsComplete[i].ToString()));
		}
		// Lays out the new cells first, then updates the scrollbars, resets the scroll position
		// and refreshes the panel so the list starts at its top.
		this.GetComponent<UIGrid>().Reposition();
		
		this.transform.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
		this.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		this.transform.parent.GetComponent<UIPanel>().Refresh();
		
		setOngoingLabelText();
	}
	
	private void setOngoingLabelText()
	{
		bool isOngoing = false;
		
		// Scans the whole array, not only missionCount entries. Any MISSION_ING entry gives ING;
		// otherwise COMPLETE is shown, including when every row has been rewarded.
		for(int i=0; i<GlobalData.missionIsComplete.Length; i++)
		{
			if(GlobalData.missionIsComplete[i] == GlobalData.MISSION_ING)
			{
				// 하나라도 「미완료」가 있으면...
				isOngoing = true;
				break;
			}
		}
		
		// 「진행중」및 「완료」
		labelMissionOnGoing.GetComponent<UILabel>().text = string.Format("{0}",isOngoing == true ? Localized.Instance.ING : Localized.Instance.COMPLETE);
	}

	private void missionDataUpdate()
	{
		// 기본적으로 필요한 데이터를 모두 넣는다.
		System.Text.StringBuilder sb = new System.Text.StringBuilder(JsonData.Instance.mission);

		// With an empty string, one key=MISSION_ING pair is written per mission, with '&' only
		// between pairs. Keys k0, k1 and k2 give k0=s&k1=s&k2=s, where s is MISSION_ING.
		if(sb.ToString() == null || sb.ToString().Equals(string.Empty))
		{
			// 정보가 하나도 없으면... 
			for(int i=0; i<GlobalData.missionCount; i++)
			{
				string missionString = GlobalData.missionData[i, 0];
				
				if(sb.ToString().Length == 0)
				{
					// !!!주의!!!
					sb.AppendFormat(string.Format("{0}={1}",missionString,GlobalData.MISSION_ING));
				}
				else
				{
					sb.AppendFormat(string.Format("&{0}={1}",missionString,GlobalData.MISSION_ING));
				}
			}
		}
		else
		{
			// 정보가 있으면... 
			string[] missionIsCompleteList = sb.ToString().Split('&');
			
			// With a non-empty string, only the missing tail is appended, starting at the row
			// after the last stored pair. Four stored pairs with missionCount 6 add rows 4 and 5.
			// A string with as many pairs as missions, or more, gets nothing added.
			for(int i=0; i<GlobalData.missionCount-missionIsCompleteList.Length; i++)
			{
				string missionString = GlobalData.missionData[missionIsCompleteList.Length+i, 0];
				
				if(sb.ToString().Length == 0)
				{
					// !!!주의!!!
					sb.AppendFormat(string.Format("{0}={1}",missionString,GlobalData.MISSION_ING));
				}
				else
				{
					sb.AppendFormat(string.Format("&{0}={1}",missionString,GlobalData.MISSION_ING));
				}
			}
		}
		
		Debug.Log("defaultData : " + sb.ToString());
		// The padded string replaces the stored one before either save path runs.
		JsonData.Instance.mission = sb.ToString();
		
		if(JsonData.Instance.loginMode == LoginMode.Kakao)
		{
			// The server path resumes in userUpdateSuccessForKakao, which parses the string again.
			UserUpdate.Instance.userUpdateForKakao(0,userUpdateSuccessForKakao, userUpdateFailForKakao);
		}
		else
		{
			PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
			
			// The local path saves the private data and then re-enters the parse directly.
			if(setMissionIsComplete() == true)
				initMissionTableView();
			else
				missionDataUpdate();
		}
	}
	
	private bool setMissionIsComplete()
	{
		// A null or empty string returns false, which sends the caller to missionDataUpdate.
		if(JsonData.Instance.mission == null || JsonData.Instance.mission.Equals(string.Empty))
		{
			return false;
		}
		
		print("任务的存档是这样的:     " + JsonData.Instance.mission);

		// mission=0&mission=1&mission=2...
		string[] missionIsCompleteList = JsonData.Instance.mission.Split('&');
		
		// The string is parsed only when the pair count matches exactly. Pairs are matched to rows
		// by position, not by key, and the text after '=' must be an integer or int.Parse throws.
		if(missionIsCompleteList.Length == GlobalData.missionCount) // 存档和数据数量一致
		{
			
			for(int i=0; i<missionIsCompleteList.Length; i++)
			{
			// mission=0&
				string[] tempMissionIsCompleteList = missionIsCompleteList[i].Split('=');
			
				// 각 미션이 완료됐는지...
				GlobalData.missionIsComplete[i] = checkMissionComplete(i,int.Parse(tempMissionIsCompleteList[1]));
			}
			
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Only MISSION_ING values are re-checked. Stored COMPLETE or ALREADY_REWARD values pass
	/// through unchanged, so no status goes back to in progress here.
	/// </summary>
	private int checkMissionComplete(int index, int value)
	{
		
		if(value == GlobalData.MISSION_ING)
		{
		
			int isComplete = GlobalData.MISSION_ING;
			
			// Reads the current character's entry; rows 3 and 4 parse its level2 and level1
			// strings.
			JsonData.Item item = JsonData.Instance.arrayHaveCharacter[JsonData.Instance.curCharacterIntValue];
			
			// Each case is one row's goal, tested with strict greater-than. A totalDis of 500
			// leaves row 1 in progress, while 501 completes it. Rows past 5 keep the stored value.
			switch(index)
			{	//对应 'GlobalData.missionData'
				case 0:
					if(JsonData.Instance.weeklyDis > 340000)
						isComplete = GlobalData.MISSION_COMPLETE;
					Debug.Log("Mission 0 : " + JsonData.Instance.weeklyDis);
					break;
				case 1:
					if(JsonData.Instance.totalDis > 500)
						isComplete = GlobalData.MISSION_COMPLETE;
					Debug.Log("Mission 1 : " + JsonData.Instance.totalDis);
					break;
				case 2:
					if(JsonData.Instance.totalDis > 1000)
						isComplete = GlobalData.MISSION_COMPLETE;
					Debug.Log("Mission 2 : " + JsonData.Instance.totalDis);
					break;
				case 3:
					int nowLv2 = int.Parse(item.level2);
					if(nowLv2 > 3)
						isComplete = GlobalData.MISSION_COMPLETE;
					Debug.Log("Mission 3 : " + nowLv2);
					break;
				case 4:
					int nowLv1 = int.Parse(item.level1);
					if(nowLv1 > 3)
						isComplete = GlobalData.MISSION_COMPLETE;
					Debug.Log("Mission 4 : " + nowLv1);
					break;
				case 5:
					if(JsonData.Instance.curWeapon.Equals(JsonCommon.Item.itemCodeC0002))
						isComplete = GlobalData.MISSION_COMPLETE;
					Debug.Log("Mission 5 : " + JsonData.Instance.curWeapon);
					break;
				default:
					isComplete = value;
					break;
			}
			
			return isComplete;
		}
		else
		{
			return value;
		}
		
	}

	/// <summary>
	/// Runs the same parse, then rebuild or pad, cycle as OnEnable once the server has the record.
	/// </summary>
	private void userUpdateSuccessForKakao()
	{
		Debug.Log("userUpdateSuccessForKakao Success!");

		if(setMissionIsComplete() == true)
			initMissionTableView();
		else
			missionDataUpdate();
	}
	
	private void userUpdateFailForKakao(string message)
	{
		// On failure the list is not rebuilt, so the grid keeps whatever cells it held.
		Debug.Log("Logout userUpdateFailForKakao! " + message);
	}
}
