/*
 * Handles the invite button on one friend row; InviteView names the button with the friend's user
 * id and registers itself as parent. With the toggle off, a press asks for confirmation, and OK
 * sends an invite image message to that id. On success the invite is recorded on the server under
 * the negated id, the parent's count goes up, and a completion alert shows. With the toggle on,
 * the press turns it off and shows an alert instead. Cancelling the confirmation turns the toggle
 * back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class InviteSendBtn : MonoBehaviour {

	/// <summary>
	/// Set by InviteView while building the row; jsonInviteInsertComplete calls back into it.
	/// </summary>
	private InviteView inviteView;
	/// <summary>
	/// Filled by the friend lookup in sendBtnPressed and reused by the confirm and completion
	/// alerts later in the same flow.
	/// </summary>
	private string friendNickName;
	
	public void setParent(InviteView parent)
	{
		inviteView = parent;
	}
	
	public void sendBtnPressed()
	{
		string friendUserid = name;
		Debug.Log("sendBtnPressed : " + name);
		
		KakaoGameFriends.KakaotalkFriend friend = null;
		// Linear scan of the friend dictionary's values for a userid equal to this object's name;
		// friendNickName changes only on a match.
		foreach(System.Collections.Generic.KeyValuePair<string, KakaoGameFriends.KakaotalkFriend> pair in KakaoGameFriends.Instance.kakaotalkFriends) 
		{
			friend = pair.Value;
			if(friend == null)
			{
				continue;
			}
			else if(friend.userid == friendUserid)
			{
				friendNickName = friend.nickname;
				break;
			}
		}
		
		if(GetComponent<UIToggle>().value)
		{
			GetComponent<UIToggle>().value = false;
			
			JsonData.Invite selectInvite = null;
			// Invite records key a friend by the negated numeric id as text, so user id "123"
			// matches targetKakaoNo "-123"; selectInvite stays null unless a record matches.
			for (int i = 0; i < JsonData.Instance.inviteList.Count; i++)
			{
				selectInvite = JsonData.Instance.inviteList[i];
				long MessageTargetId = long.Parse(friend.userid);
				MessageTargetId *= -1;
				if(selectInvite.targetKakaoNo == MessageTargetId.ToString())
				{
					break;
				}
				selectInvite = null;
			}
			
			// Checks run in order: unsupported device first, then an invite already sent (nonzero
			// date), and otherwise the message-block alert.
			if(!friend.supportedDevice)
			{
				GameObject ad = GlobalFunction.Instance.findAlertView();
				ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Not_Supported_Device, alertViewClickButtonIndex);
			}
			else if(selectInvite != null && selectInvite.inviteDate != 0)
			{
				GameObject ad = GlobalFunction.Instance.findAlertView();
				ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Invite_Yet, alertViewClickButtonIndex);
			}
			else
			{
				GameObject ad = GlobalFunction.Instance.findAlertView();
				ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Message_Block_User, alertViewClickButtonIndex);
			}
		}
		else
		{
			// The nickname is set on the alert before it is shown so its text can name the friend;
			// the answer comes back through alertViewClickButtonIndex.
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().toPlayerName = friendNickName;
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Invite_Confirm, alertViewClickButtonIndex);
		}
	}

	private void onSendInviteImageMessageComplete()
	{
		Debug.Log("onSendInviteImageMessageComplete");
		
		// The same negation as the lookups, so the inserted record matches them later; a name that
		// does not parse as a long throws here.
		long MessageTargetId = long.Parse(name);
		MessageTargetId *= -1;
		
		JsonRequestHandler.Instance.InviteInsert(MessageTargetId.ToString(), "A", "fake", jsonInviteInsertComplete, jsonInviteInsertError);
	}

	private void onSendInviteImageMessageError(string status, string message)
	{
		Debug.Log("onSendInviteImageMessageError ! status : " + status + ", message : " + message);
		// Status codes map to alert styles; -31 reuses the already-invited alert, and any unlisted
		// code gets the not-found style.
		if(status == "-16")
		{
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_16, alertViewClickButtonIndex);
		}
		else if(status == "-17")
		{
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_17, alertViewClickButtonIndex);
		}
		else if(status == "-30")
		{
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_30, alertViewClickButtonIndex);
		}
		else if(status == "-31")
		{
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Invite_Yet, alertViewClickButtonIndex);
		}
		else if(status == "-32")
		{
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_32, alertViewClickButtonIndex);
		}
		else
		{
			GameObject ad = GlobalFunction.Instance.findAlertView();
			ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_Code_Not_Found, alertViewClickButtonIndex);
		}
	}

	private void jsonInviteInsertComplete()
	{
		Debug.Log("jsonInviteInsertComplete");
		
		// The parent's count, and any tier alert it raises, comes before this completion alert.
		inviteView.checkInviteCount();

		GameObject ad = GlobalFunction.Instance.findAlertView();
		ad.GetComponent<AlertView>().toPlayerName = friendNickName;
		ad.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Invite_Complete, alertViewClickButtonIndex);
	}
	
	private void jsonInviteInsertError(string message)
	{
		Debug.Log("jsonInviteInsertError Error! : " + message);
	}

	private void alertViewClickButtonIndex(AlertView alertView)
	{
		Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
		
		// Only OK on the confirmation sends the message, addressed by this object's name; every
		// other alert style is ignored on either button.
		if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK)
		{
			if(alertView.alertViewStyle == AlertViewStyle.Send_Invite_Confirm)
			{
				Dictionary<string, string> inviteMessages = new Dictionary<string, string>();
				inviteMessages.Add("nickname", "A Good Friend");
				inviteMessages.Add("message", GlobalData.MSG_SEND_INVITE);
				
				KakaoNativeExtension.Instance.SendInviteImageMessage(
					GlobalData.TEMPLETE_CODE_INVITE, name, string.Empty, inviteMessages, 
					onSendInviteImageMessageComplete, onSendInviteImageMessageError );
			}
		}
		else
		{
			if(alertView.alertViewStyle == AlertViewStyle.Send_Invite_Confirm)
			{
				// Cancelling the confirmation turns the toggle back on.
				GetComponent<UIToggle>().value = true;
			}
		}
	}
}
