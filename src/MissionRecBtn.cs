/*
 * Handles a tap on one mission's receive toggle. The button's name is parsed as the mission's row
 * index into GlobalData.missionData and GlobalData.missionIsComplete. MissionView sets that name
 * to column 0 of the row. A completed mission with reward code D0002 or D0003 is checked with
 * ItemWithMoneyUpdate.checkMoney. It is then either sent to the server, and marked rewarded only
 * in the success callback, or marked and saved locally at once. Both paths end in the
 * Mission_Take_Complete alert, whose OK button refreshes the overlay camera's state display.
 */
using UnityEngine;

public class MissionRecBtn : MonoBehaviour
{
	public void recBtnPressed()
	{
		Debug.Log("recBtnPressed");
		
		if(this.GetComponent<UIToggle>().value)
		{
			// 이 경우에는 수령한 목록을 터치해도 변하지 않는다.
			this.GetComponent<UIToggle>().value = false;
			return;
		}
		
		// Every lookup here and in the callbacks parses this.name again, so a name that is not an
		// integer makes int.Parse throw.
		string missionString = GlobalData.missionData[int.Parse(this.name), 0];
		string missionTitle = GlobalData.missionData[int.Parse(this.name), 1];
		string missionContents = GlobalData.missionData[int.Parse(this.name), 2];
		string missionReward = GlobalData.missionData[int.Parse(this.name), 3];
		string missionCount = GlobalData.missionData[int.Parse(this.name), 4];
		int isComplete = GlobalData.missionIsComplete[int.Parse(this.name)];
		
		// Only MISSION_COMPLETE rows pay out. MISSION_ING and MISSION_ALREADY_REWARD rows fall
		// through to the log line with nothing changed.
		if(isComplete == GlobalData.MISSION_COMPLETE)
		{
			// The reward code decides which checkMoney argument gets column 4's count. D0002 fills
			// the first argument and D0003 the second, so a count of "500" with D0003 gives
			// checkMoney(0, 500). Any other reward code does nothing.
			if(missionReward == JsonCommon.Item.itemCodeD0002)
			{
				// 식인 화분 지급
				if(ItemWithMoneyUpdate.Instance.checkMoney(int.Parse(missionCount), 0))
				{
					// A login mode other than these two leaves the mission status untouched, even
					// when checkMoney passed.
					if(JsonData.Instance.loginMode == LoginMode.Kakao)
					{
						// 카카오 - Http 통신
						JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
					}
					else if(JsonData.Instance.loginMode == LoginMode.China)
					{
						// 중국 - 바로 적용
						GlobalData.missionIsComplete[int.Parse(this.name)] = GlobalData.MISSION_ALREADY_REWARD;

						// Saving after the status change puts MISSION_ALREADY_REWARD into the
						// locally stored private data.
						PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());

						GameObject alertView = GlobalFunction.Instance.findAlertView();
						alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Mission_Take_Complete,alertViewClickButtonIndex);
					}
				}
			}
			else if(missionReward == JsonCommon.Item.itemCodeD0003)
			{
				// 동전 지급
				if(ItemWithMoneyUpdate.Instance.checkMoney(0, int.Parse(missionCount)))
				{
					if(JsonData.Instance.loginMode == LoginMode.Kakao)
					{
						// 카카오 - Http 통신
						JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
					}
					else if(JsonData.Instance.loginMode == LoginMode.China)
					{
						// 중국 - 바로 적용
						GlobalData.missionIsComplete[int.Parse(this.name)] = GlobalData.MISSION_ALREADY_REWARD;
						
						PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());

						GameObject alertView = GlobalFunction.Instance.findAlertView();
						alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Mission_Take_Complete,alertViewClickButtonIndex);
					}
				}
			}
		}
		
		Debug.Log(string.Format("title:{0} / contents:{1} / reward:{2} / count:{3} / isComplete:{4}",missionTitle, missionContents, missionReward,missionCount,isComplete));
	}
	
	/// <summary>
	/// On the server path the mission is marked rewarded only after the money update succeeds. The
	/// user record is then pushed, and the alert waits for that second call's success.
	/// </summary>
	private void jsonUserMoneyUpdateComplete()
	{
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		
		GlobalData.missionIsComplete[int.Parse(this.name)] = GlobalData.MISSION_ALREADY_REWARD;
		
		UserUpdate.Instance.userUpdateForKakao(0,userUpdateSuccessForKakao, userUpdateFailForKakao);

	}
	
	/// <summary>
	/// The status stays MISSION_COMPLETE and no alert is shown.
	/// </summary>
	private void jsonUserMoneyUpdateError(string message)
	{
		Debug.Log("jsonUserMoneyUpdateError Error! : " + message);
	}
	
	private void userUpdateSuccessForKakao()
	{
		Debug.Log("userUpdateSuccessForKakao Success!");
		
		GameObject alertView = GlobalFunction.Instance.findAlertView();
		alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Mission_Take_Complete,alertViewClickButtonIndex);
	}
	
	/// <summary>
	/// By now the status has already changed in memory, but no alert is shown.
	/// </summary>
	private void userUpdateFailForKakao(string message)
	{
		Debug.Log("Logout userUpdateFailForKakao! " + message);
	}
	
	private void alertViewClickButtonIndex(AlertView alertView)
	{
		Debug.Log(string.Format("Style:{0} / buttonIndex:{1}",alertView.alertViewStyle, alertView.buttonIndex));
		
		// Only OK on the reward alert refreshes the display. This relies on a scene object named
		// DemoOverlayCamera that carries a titleOverlayCamera component.
		if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK && alertView.alertViewStyle == AlertViewStyle.Mission_Take_Complete)
		{
			GameObject go = GameObject.Find("DemoOverlayCamera");
			go.GetComponent<titleOverlayCamera>().displayState();
		}
	}
}
