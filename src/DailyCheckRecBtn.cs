/*
 * Handles a press on one daily check-in reward button, whose GameObject name is its row number in
 * GlobalData.dailyCheckData and dailyCheckIsComplete. A COMPLETE row is paid through checkMoney
 * and a server money update. Only after the server confirms is the row marked ALREADY_REWARD, then
 * a user update is pushed and the overlay camera redraws its state.
 */
using UnityEngine;

public class DailyCheckRecBtn : MonoBehaviour {

	public void recBtnPressed()
	{
		Debug.Log("recBtnPressed");
		// If the toggle reads on when this runs, it is switched off and the press ends here with
		// no reward.
		if(GetComponent<UIToggle>().value)
		{
			GetComponent<UIToggle>().value = false;
			return;
		}

		// DailyCheckView renames the button to column 0 of its row, so that column must parse as
		// the row number, or int.Parse or the array access throws.
		string index = GlobalData.dailyCheckData[int.Parse(name), 0];
		string title = GlobalData.dailyCheckData[int.Parse(name), 1];
		string reward = GlobalData.dailyCheckData[int.Parse(name), 2];
		string count = GlobalData.dailyCheckData[int.Parse(name), 3];
		int isComplete = GlobalData.dailyCheckIsComplete[int.Parse(name)];

		// Only COMPLETE rows pay out; ING and ALREADY_REWARD rows fall through to the log.
		if(isComplete == GlobalData.DAILYCHECK_COMPLETE)
		{
			if(reward == JsonCommon.Item.itemCodeD0002)
			{
				// The reward amount goes in the first checkMoney argument for D0002 and the second
				// for D0003; the request is sent only when checkMoney returns true.
				if( ItemWithMoneyUpdate.Instance.checkMoney(int.Parse(count), 0) == true)
				{
					JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
				}
			}
			else if(reward == JsonCommon.Item.itemCodeD0003)
			{
				if( ItemWithMoneyUpdate.Instance.checkMoney(0, int.Parse(count)) == true)
				{
					JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
				}
			}
		}
		Debug.Log("index:"+index + " / title:"+title + " / reward:"+reward + " / count:"+count + " / isComplete:"+isComplete);
	}

	private void jsonUserMoneyUpdateComplete()
	{
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		// Because the row is marked only on server success, a failed update leaves it COMPLETE and
		// claimable again.
		GlobalData.dailyCheckIsComplete[int.Parse(name)] = GlobalData.DAILYCHECK_ALREADY_REWARD;
		UserUpdate.Instance.userUpdateForKakao(0, userUpdateSuccessForKakao, userUpdateFailForKakao);
	}
	
	private void jsonUserMoneyUpdateError(string message)
	{
		Debug.Log("jsonUserMoneyUpdateError Error! : " + message);
	}

	private void userUpdateSuccessForKakao()
	{
		Debug.Log("userUpdateSuccessForKakao Success!");
		GameObject demoOverlayCamera = GameObject.Find("DemoOverlayCamera");
		demoOverlayCamera.GetComponent<titleOverlayCamera>().displayState();
	}

	private void userUpdateFailForKakao(string message)
	{
		Debug.Log("Logout userUpdateFailForKakao! " + message);
	}
}
