/*
 * Builds the friend invite list and tracks progress toward invite reward tiers. Enabling chains
 * three async loads: the leaderboard, then game friends, then the server's invite records. Each
 * starts on the one before's success, and an error only logs and ends the chain. Once the records
 * arrive, the sent count and progress bar are drawn and a coroutine adds friend cells ten at a
 * time, restarting itself until reloadCount*10 reaches the friend count. InviteSendBtn reports
 * each new invite through checkInviteCount, which can offer a tier reward. Accepting it pays money
 * or grants an item, then pushes a user update.
 */
using System;
using System.Collections;
using UnityEngine;

public class InviteView : MonoBehaviour
{
	public GameObject InviteCell;
	public GameObject labelInviteCount;
	public GameObject spriteCheck1;
	public GameObject spriteCheck2;
	public GameObject spriteCheck3;
	public GameObject spritecheck4;
	public GameObject slideLeft;
	public GameObject slideCenter;
	public GameObject slideRight;

	/// <summary>
	/// Invite records with a nonzero date, plus one for each invite confirmed while the view is
	/// open.
	/// </summary>
	private int inviteCount;
	/// <summary>
	/// Ten-friend batches already added; batch n covers non-null friends at 1-based positions
	/// n*10+1 through (n+1)*10.
	/// </summary>
	private int reloadCount;

	void OnEnable()
	{
		KakaoNativeExtension.Instance.loadLeaderboard("DEFAULT", onLoadLeaderboardComplete, onLoadLeaderboardError);
	}

	void OnDisable()
	{
		// Stopping by name works because every start of this coroutine uses the string overload,
		// the restarts included.
		StopCoroutine("loadInviteTableView");
	}

	private void userUpdateSuccessForKakao()
	{
		Debug.Log("userUpdateSuccessForKakao Success!");
	}
	
	private void userUpdateFailForKakao(string message)
	{
		Debug.Log("Logout userUpdateFailForKakao! " + message);
	}
	
	private void onLoadLeaderboardComplete()
	{
		Debug.Log("onLoadLeaderboardComplete");
		KakaoNativeExtension.Instance.loadGameFriends(onLoadGameFriendsComplete, onLoadGameFriendsError);
	}
	
	private void onLoadLeaderboardError(string status, string message)
	{
		Debug.Log("onLoadLeaderboardError! status : " + status + ", message : " + message);
	}

	private void onLoadGameFriendsComplete()
	{
		Debug.Log("onLoadGameFriendsComplete");
		JsonRequestHandler.Instance.InviteSelect(jsonInviteSelectComplete, jsonInviteSelectError);
	}

	private void onLoadGameFriendsError(string status, string message)
	{
		Debug.Log("onLoadGameFriendsError! status : " + status + ", message : " + message);
	}

	private void jsonInviteSelectComplete()
	{
		Debug.Log("jsonInviteSelectComplete");
		// The count and bar are drawn before any cells so progress shows at once.
		firstCheckInviteCount();
		StartCoroutine("loadInviteTableView");
	}

	private void jsonInviteSelectError(string message)
	{
		Debug.Log("jsonInviteSelectError Error! : " + message);
	}

	/// <summary>
	/// Builds a cell for every non-null friend in one pass, with the same per-cell setup as a batch
	/// of loadInviteTableView but no ten-per-call limit.
	/// </summary>
	private void initInviteTableView()
	{
		foreach (Transform child in GetComponent<UIGrid>().transform)
		{
			GameObject.Destroy(child.gameObject);
		}
		GetComponent<UIGrid>().transform.DetachChildren();
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		foreach(System.Collections.Generic.KeyValuePair<string, KakaoGameFriends.KakaotalkFriend> pair in KakaoGameFriends.Instance.kakaotalkFriends) 
		{
			KakaoGameFriends.KakaotalkFriend friend = pair.Value;
			if(friend == null)
			{
				continue;
			}
			
			GameObject leaderboardItem = Instantiate(InviteCell, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			leaderboardItem.transform.parent = transform;
			leaderboardItem.transform.localScale = new Vector3(1, 1, 1);

			Debug.Log("InviteView 1");
			GameObject goProfileImg = leaderboardItem.transform.FindChild("profile_image").gameObject;
			goProfileImg.GetComponent<RankingProfileImg>().setProfileImage(friend.profileImageUrl);
			Debug.Log("InviteView 2");
			
			GameObject goName = leaderboardItem.transform.FindChild("name").gameObject;
			goName.GetComponent<UILabel>().text = friend.nickname;
			Debug.Log("InviteView 3");
			
			GameObject goSendBtn = leaderboardItem.transform.FindChild("button_invite").gameObject;
			Debug.Log("InviteView 4");
			goSendBtn.GetComponent<InviteSendBtn>().setParent(this);
			goSendBtn.name = friend.userid;
			Debug.Log("InviteView 5");
			// The invite toggle starts on for supported devices and may be turned off below by a
			// recent invite.
			goSendBtn.GetComponent<UIToggle>().value = friend.supportedDevice;
			Debug.Log("InviteView 6");
			
			for (int i = 0; i < JsonData.Instance.inviteList.Count; i++)
			{
				JsonData.Invite selectInvite = JsonData.Instance.inviteList[i];

				long MessageTargetId = long.Parse(friend.userid);
				MessageTargetId *= -1;

				if(selectInvite.targetKakaoNo == MessageTargetId.ToString())
				{
					// A zero date means no invite was sent, so the toggle keeps its device-based
					// value.
					if(selectInvite.inviteDate == 0)
					{
						break;
					}

					// Negating gives inviteDate + interval - now, so a positive result means the
					// interval has not passed. E.g. date 1000, interval 86400, now 50000 gives
					// 37400 and the toggle goes off.
					double checkTime = GlobalFunction.Instance.ConvertToTimestamp(DateTime.Now) - selectInvite.inviteDate - KakaoGameInfo.Instance.invitation_interval;
					checkTime *= (-1);
					if(checkTime > 0) goSendBtn.GetComponent<UIToggle>().value = false;
					break;
				}
			}
		}
		
		GetComponent<UIGrid>().Reposition();
		transform.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
		transform.parent.GetComponent<UIPanel>().Refresh();
	}

	private IEnumerator loadInviteTableView()
	{
		// 1-based position among non-null friends; nulls are skipped before it is incremented.
		int checkCount = 1;
		foreach(System.Collections.Generic.KeyValuePair<string, KakaoGameFriends.KakaotalkFriend> pair in KakaoGameFriends.Instance.kakaotalkFriends) 
		{
			KakaoGameFriends.KakaotalkFriend friend = pair.Value;
			if(friend == null)
			{
				continue;
			}
			
			// With reloadCount 1 this picks positions 11 to 20; friends outside the batch are only
			// counted.
			if(reloadCount*10 < checkCount && (reloadCount+1)*10 >= checkCount)
			{
				GameObject leaderboardItem = Instantiate(InviteCell, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				leaderboardItem.transform.parent = transform;
				leaderboardItem.transform.localScale = new Vector3(1, 1, 1);
				
				GameObject goProfileImg = leaderboardItem.transform.FindChild("profile_image").gameObject;
				goProfileImg.GetComponent<RankingProfileImg>().setProfileImage(friend.profileImageUrl);
				
				GameObject goName = leaderboardItem.transform.FindChild("name").gameObject;
				goName.GetComponent<UILabel>().text = friend.nickname;
				
				GameObject goSendBtn = leaderboardItem.transform.FindChild("button_invite").gameObject;
				goSendBtn.GetComponent<InviteSendBtn>().setParent(this);
				goSendBtn.name = friend.userid;
				goSendBtn.GetComponent<UIToggle>().value = friend.supportedDevice;
				
				for (int i = 0; i < JsonData.Instance.inviteList.Count; i++)
				{
					JsonData.Invite selectInvite = JsonData.Instance.inviteList[i];
					
					long MessageTargetId = long.Parse(friend.userid);
					MessageTargetId *= -1;

					if(selectInvite.targetKakaoNo == MessageTargetId.ToString())
					{
						if(selectInvite.inviteDate == 0)
						{
							break;
						}
						
						double checkTime = GlobalFunction.Instance.ConvertToTimestamp(DateTime.Now) - selectInvite.inviteDate - KakaoGameInfo.Instance.invitation_interval;
						checkTime *= (-1);
						if(checkTime > 0) goSendBtn.GetComponent<UIToggle>().value = false;
						break;
					}
				}
			}
			
			checkCount++;
		}
		
		// Incremented after the pass so the next run takes the next ten.
		reloadCount++;

		GetComponent<UIGrid>().Reposition();
		transform.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
		// The scroll resets only after the first batch, so later batches do not jump the view back
		// to the top.
		if(reloadCount == 1)
		{
			transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
		transform.parent.GetComponent<UIPanel>().Refresh();

		// Count includes null entries. The delay grows 0.2 s, 0.4 s and so on; with 25 friends,
		// batches run at reloadCount 0, 1 and 2, and then 25 > 30 is false and loading stops.
		if(KakaoGameFriends.Instance.kakaotalkFriends.Count > reloadCount*10) 
		{
			yield return new WaitForSeconds(0.2f*reloadCount);
			StartCoroutine("loadInviteTableView");
		}
	}

	private void firstCheckInviteCount()
	{
		// Recomputed from the server records, dropping any earlier in-session increments.
		inviteCount = 0;
		for (int i = 0; i < JsonData.Instance.inviteList.Count; i++)
		{
			JsonData.Invite selectInvite = JsonData.Instance.inviteList[i];

			Debug.Log("InviteDate : " + selectInvite.inviteDate);
			if(selectInvite.inviteDate != 0)
			{
				inviteCount++;
			}
		}
		Debug.Log("firstCheckInviteCount inviteCount : " + inviteCount.ToString());
		reloadUI();
	}

	public void checkInviteCount()
	{
		Debug.Log("checkInviteCount");
		// A tier alert appears only when the new count equals a threshold whose reward is still
		// INVITE_FALSE; break stops at the first matching threshold.
		inviteCount++;

		for(int i=0; i<GlobalData.inviteRewardTerm.Length; i++)
		{
			if(GlobalData.inviteRewardTerm[i] == inviteCount)
			{
				if(GlobalData.inviteComplete[i] == GlobalData.INVITE_FALSE)
				{
					GameObject ad = GlobalFunction.Instance.findAlertView();
					ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Invite_Take_Complete, alertViewClickButtonIndex);
				}
				break;
			}
		}

		reloadUI();
	}

	private void reloadUI()
	{
		labelInviteCount.GetComponent<UILabel>().text = string.Format("{0}{1}", inviteCount.ToString(), Localized.Instance.PEOPLE_COUNT);

		slideLeft.SetActive(false);
		slideCenter.SetActive(false);
		slideRight.SetActive(false);

		// Left cap from the first invite and stretched centre from the second; the right cap needs
		// the count to reach inviteRewardTerm[3], so that array needs at least four entries.
		if(inviteCount > 0)
		{
			slideLeft.SetActive(true);
		}

		if(inviteCount > 1)
		{
			slideCenter.SetActive(true);
			// Scale is min(52, 1.8571428*count - 1): count 2 gives about 2.71, count 10 about
			// 17.57, and from count 29 it is held at 52.
			float setScale = Mathf.Min(52, 1.8571428f*inviteCount-1);
			slideCenter.transform.localScale = new Vector3(setScale, 1, 1);
		}

		if(inviteCount >= GlobalData.inviteRewardTerm[3])
		{
			slideRight.SetActive(true);
		}
	}

	private void alertViewClickButtonIndex(AlertView alertView)
	{
		Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
		
		if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK)
		{
			if(alertView.alertViewStyle == AlertViewStyle.Invite_Take_Complete)
			{
				for(int i=0; i<GlobalData.inviteComplete.Length; i++)
				{
					// The tier whose threshold equals the current count is marked INVITE_TRUE
					// before its payment request is sent.
					if(inviteCount == GlobalData.inviteRewardTerm[i])
					{
						GlobalData.inviteComplete[i] = GlobalData.INVITE_TRUE;

						switch(i) 
						{
						// Tiers 0 and 1 pass 1000 and 3000 as checkMoney's first amount, tier 2
						// passes 30 as its second; the server update runs only when checkMoney
						// returns true.
						case 0:
							if( ItemWithMoneyUpdate.Instance.checkMoney(1000, 0) == true)
							{
								JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
							}
							break;
						case 1:
							if( ItemWithMoneyUpdate.Instance.checkMoney(3000, 0) == true)
							{
								JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
							}
							break;
						case 2:
							if( ItemWithMoneyUpdate.Instance.checkMoney(0, 30) == true)
							{
								JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
							}
							break;
						case 3:
							// Tier 3 stores the current timestamp as inviteLastDate. It then
							// grants one A0005 item only if the owned entry's level1 is zero or
							// less, or no entry is found.
							JsonData.Instance.inviteLastDate = GlobalFunction.Instance.ConvertToTimestamp(DateTime.Now).ToString();
							
							int count = 0;
							for (int j = 0; j < JsonData.Instance.arrayHaveCharacter.Count; j++)
							{
								JsonData.Item selectItem = JsonData.Instance.arrayHaveCharacter[j];
								if(selectItem == null)
								{
									continue;
								}
								
								if(JsonCommon.Item.itemCodeA0005.Equals(selectItem.itemCode))
								{
									count = int.Parse(selectItem.level1);
									break;
								}
							}
							if(count <= 0)
							{
								ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(
									JsonCommon.Item.itemCodeA0005, 1, 1, 
									itemWithMoneyUpdateComplete, itemWithMoneyUpdateError);
							}
							break;
						}
					}
				}
			}
		}
	}

	private void jsonUserMoneyUpdateComplete()
	{
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		// Needs a scene object named DemoOverlayCamera; the display refreshes before the user
		// update is pushed.
		GameObject demoOverlayCamera = GameObject.Find("DemoOverlayCamera");
		demoOverlayCamera.GetComponent<titleOverlayCamera>().displayState();
		
		UserUpdate.Instance.userUpdateForKakao(0, userUpdateSuccessForKakao, userUpdateFailForKakao);
	}
	
	private void jsonUserMoneyUpdateError(string message)
	{
		Debug.Log("jsonUserMoneyUpdateError Error! : " + message);
	}

	private void itemWithMoneyUpdateComplete()
	{
		Debug.Log("itemWithMoneyUpdateComplete Success!");
		// The item path pushes the user update without redrawing the overlay camera.
		UserUpdate.Instance.userUpdateForKakao(0, userUpdateSuccessForKakao, userUpdateFailForKakao);
	}
	
	private void itemWithMoneyUpdateError(string message)
	{
		Debug.Log("itemWithMoneyUpdateError Error! : " + message);
	}
}
