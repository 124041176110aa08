/*
 * Shows the player and the friend whose rank is one greater, and lets the player send that friend
 * an image message. Awake loads pass_rank.jpg from the app package and saves it once as a PNG in
 * persistent storage; that saved path is what the message sends. OnEnable fills both slots from
 * KakaoGameFriends, keeping the player's season score and the friend's id and nickname. Pressing
 * the proud button opens a confirm alert, and OK sends the message. On success, checkMoney(100, 0)
 * gates a money update whose completion refreshes the state display, closes the view and shows a
 * completion alert. Send errors map status codes to alert styles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PassView : MonoBehaviour
{

	public GameObject goMe;
	public GameObject goAnother;
	
	public GameObject labelPassMessage;
	
	public TitleNGUIManager titleNGUIManager;
	
	private int seasonScore;

	private Texture2D imageTexture;
	
	private string userId = string.Empty;
	private string friendNickName = string.Empty;
	
    private	string imageSavePath = string.Empty;
	
	private void Awake()
	{
		/// 这里本地存一份，没必要再下载了，虽然还会占用空间
		imageSavePath = Application.persistentDataPath + "/pass_rank.png";
		// Starting the coroutine by name lets it receive the URL string as its parameter.
		StartCoroutine("downloadImage", getStreamingAssetsPath ("pass_rank.jpg"));
	}
	
	private string getStreamingAssetsPath (string fileName)
	{
		// pass_rank.jpg 是存在着jar包里的
		string path = "jar:file://" + Application.dataPath + "!/assets/" + fileName;
		return path;
	}
	
	// 本地加载好友排行控件的背景图，目的：发送图片时，能找到本来的图片
	private IEnumerator downloadImage( string uid )
	{
		// 头像的下载是另一个功能，请勿混淆
		// Start a download of the given URL
		WWW www = new WWW (uid);
		
		// Wait for download to complete
		yield return www;
		
		// assign texture
		if (this == null)
			yield break;
		
		// An empty path also counts as failure. imageTexture then stays null and no file is
		// written.
		if (www.error != null || uid.Equals(string.Empty))
		{
			Debug.LogError("load failed");
			www.Dispose();
		}
		else
		{
			//异步下载，直接 .texture 即可读取。若同步下载，texture = www.LoadImageIntoTexture(tex);
			Debug.LogError("load Success");
			
			imageTexture = www.texture;
			www.Dispose();
		}
		
		//下载数据到本地路径
		if (!System.IO.File.Exists(imageSavePath))
		{
			Debug.LogError("File Not Found");
			if (imageTexture != null)
			{
				byte[] bytes = imageTexture.EncodeToPNG();
				System.IO.File.WriteAllBytes(this.imageSavePath, bytes);	// 写入文件
			}
		}
	}
	
	
	
	void OnEnable()
	{
		// 页面动态扩充，所以此处需要执行
		reloadPassView();
	}
	
	private void reloadPassView()
	{
		// Every entry is scanned. The one at tempMyRanking fills goMe and the one at
		// tempMyRanking+1 fills goAnother, so rank 4 shows ranks 4 and 5. If neither is found, the
		// slots and the stored fields keep their earlier values.
		foreach(KeyValuePair<string, KakaoGameFriends.LeaderboardFriend> friend in KakaoGameFriends.Instance.leaderboardFriends)
		{
			KakaoGameFriends.LeaderboardFriend item = friend.Value;
			
			if(item == null)
			{
				continue;
			}
			
			Debug.Log(string.Format("Name:{0} / NickName:{1} / Rank:{2} / seasonScore:{3} / LastMessageSentAt:{4} / isBlock:{5}",item.nickname, item.friendNickName, item.rank.ToString(), item.seasonScore.ToString(), item.lastMessageSentAt.ToString(), item.messageBlocked == true ? "YES" : "NO"));
			
			if(item.rank == JsonData.Instance.tempMyRanking)
			{
				GameObject txtName = goMe.transform.FindChild("label_name").gameObject;
				GameObject txtScore = goMe.transform.FindChild("label_score").gameObject;
				GameObject imgProfile = goMe.transform.FindChild("profile_image").gameObject;

				txtName.GetComponent<UILabel>().text = string.Format("{0}", item.nickname);
				txtScore.GetComponent<UILabel>().text = string.Format("{0:n0}", item.seasonScore);
				imgProfile.GetComponent<RankingProfileImg>().setProfileImage(item.profileImageUrl);

				// This score goes into the message text and tag1 when sending.
				seasonScore = item.seasonScore;
			}
			else if(item.rank == JsonData.Instance.tempMyRanking+1)
			{
				GameObject txtName = goAnother.transform.FindChild("label_name").gameObject;
				GameObject txtScore = goAnother.transform.FindChild("label_score").gameObject;
				GameObject imgProfile = goAnother.transform.FindChild("profile_image").gameObject;

				txtName.GetComponent<UILabel>().text = string.Format("{0}", item.nickname);
				txtScore.GetComponent<UILabel>().text = string.Format("{0:n0}", item.seasonScore);
				imgProfile.GetComponent<RankingProfileImg>().setProfileImage(item.profileImageUrl);
				
				// userId is the recipient passed to SendImageMessage, and friendNickName is shown
				// in the confirm alert.
				userId = item.userid;
				friendNickName = item.nickname;
				
				labelPassMessage.GetComponent<UILabel>().text = string.Format("{0}{1}", item.nickname, Localized.Instance.PASS_TEXT);
			}
		}
	}
	
	// 点炫耀按钮后，显示发送确认框
	public void proudButtonPressed()
	{
		Debug.Log("proudButtonPressed");
		
		GameObject alertView = GlobalFunction.Instance.findAlertView();
		// The name is set before showAlertView so the alert can show it.
		alertView.GetComponent<AlertView>().toPlayerName = friendNickName;
		alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Passmsg_Confirm ,alertViewClickButtonIndex);
	}
	
	private void onSendImageMessageComplete()
	{
		Debug.Log("onSendImageMessageComplete");
		
		// 완료되면 花盆을 차감한다.
		if(ItemWithMoneyUpdate.Instance.checkMoney(100,0))
		{
			JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);
		}
	}

	private void onSendImageMessageError(string status, string message)
	{
		Debug.Log("onSendImageMessageError ! status : " + status + ", message : " + message);
		// ① 화분 부족
		// ② 하루 최대 전송 갯수 초과
		// ③ 친구 못찾음
		// ④ 하루에 3번 이상 초대한 목록
		// ⑤ 상대방이 2회 이상 초대 받은 목록
		
		if(status == "-16")
		{
			GameObject alertView = GlobalFunction.Instance.findAlertView();
			alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_16,alertViewClickButtonIndex);
		}
		else if(status == "-17")
		{
			GameObject alertView = GlobalFunction.Instance.findAlertView();
			alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_17,alertViewClickButtonIndex);
		}
		else if(status == "-30")
		{
			GameObject alertView = GlobalFunction.Instance.findAlertView();
			alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_30,alertViewClickButtonIndex);
		}
		else if(status == "-31")
		{
			GameObject alertView = GlobalFunction.Instance.findAlertView();
			alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Invite_Yet,alertViewClickButtonIndex);
		}
		else if(status == "-32")
		{
			GameObject alertView = GlobalFunction.Instance.findAlertView();
			alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_32,alertViewClickButtonIndex);
		}
		else
		{
			GameObject alertView = GlobalFunction.Instance.findAlertView();
			alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Heart_Error_Code_Not_Found,alertViewClickButtonIndex);
		}
	}

	private void jsonUserMoneyUpdateComplete()
	{
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		// 사용자 정보 갱신
		GameObject go = GameObject.Find("DemoOverlayCamera");
		// The state display is refreshed first, then the view is closed, and the completion alert
		// is shown last.
		go.GetComponent<titleOverlayCamera>().displayState();
		
		titleNGUIManager.closeBtnPressed();
		
		GameObject alertView = GlobalFunction.Instance.findAlertView();
		alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Send_Passmsg_Complete,alertViewClickButtonIndex);
	}
	
	private void jsonUserMoneyUpdateError(string message)
	{
		Debug.Log("jsonUserMoneyUpdateError Error! : " + message);
	}
	
	private void alertViewClickButtonIndex(AlertView alertView)
	{
		Debug.Log(string.Format("Style:{0} / buttonIndex:{1}",alertView.alertViewStyle, alertView.buttonIndex));
		
		// Only OK on the confirm alert sends. Error and completion alerts routed here do nothing.
		if(alertView.buttonIndex == GlobalData.ALERTVIEW_OK && alertView.alertViewStyle == AlertViewStyle.Send_Passmsg_Confirm)
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("nickname", "A Good Friend");
			// The season score is formatted with group separators in both the message body and
			// tag1.
			dic.Add("message", GlobalData.MSG_SEND_PASSING1 + string.Format("{0:n0}",seasonScore) + GlobalData.MSG_SEND_PASSING2);
			dic.Add("tag1", string.Format("{0:n0}",seasonScore));
			
			// Sends the saved PNG path, which exists only if the Awake coroutine has finished
			// writing it.
			KakaoNativeExtension.Instance.SendImageMessage(GlobalData.TEMPLETE_CODE_PASS,userId, imageSavePath, "itemid=01",dic , onSendImageMessageComplete, onSendImageMessageError);
		}
	}
}
