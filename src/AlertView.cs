/*
 * Shows one modal alert at a time: showAlertView takes a style and a callback, fills the label
 * text from Localized.Instance, and chooses whether the close button is visible. Both button
 * handlers hide the view, clear the global shown flag, store which button was pressed in
 * buttonIndex, then call the stored callback with the AlertView so the caller can read
 * buttonIndex. For the three Buy_* styles, setBuyCount must run before showAlertView, because the
 * label is built from the counts it stores. GlobalData.IS_ALERTVIEW_SHOW is shared state that
 * blocks a second alert until a button clears it.
 */
using UnityEngine;

public class AlertView : MonoBehaviour {

	/// <summary>
	/// The callback gets the AlertView itself, so the caller reads buttonIndex and any counts from
	/// it.
	/// </summary>
	public delegate void alertViewDelegate(AlertView alertView);

	
	/// <summary>
	/// Set only by showAlertView; it must be non-null by the time a button is pressed, because both
	/// handlers invoke it without a check.
	/// </summary>
	public alertViewDelegate alertViewClickButtonIndex;
	public AlertViewStyle alertViewStyle;
	
	/// <summary>
	/// Holds GlobalData.ALERTVIEW_OK or GlobalData.ALERTVIEW_CLOSE, written just before the
	/// callback runs.
	/// </summary>
	public int buttonIndex;
	
	/// <summary>
	/// Read only by the Buy_* styles when the label is built; resetBuyCount sets all four back to
	/// 0.
	/// </summary>
	public int flower,banana,coin,cash;
	public string  purchase_itemCode=string.Empty;
	
	/// <summary>
	/// Placed before the message for the Send_*_Confirm styles and for Send_Flower_Complete and
	/// Send_Invite_Complete; it has to be set before showAlertView.
	/// </summary>
	public string toPlayerName;
	
	public void setBuyCount(int _flower, int _banana, int _coin, int _cash, string itemCode){
		flower = _flower;
		banana = _banana;
		coin = _coin;
		cash = _cash;
		purchase_itemCode = itemCode;
	}
	
	public void resetBuyCount(){
		flower = 0;
		banana = 0;
		coin = 0;
		cash = 0;
		purchase_itemCode = string.Empty;
	}
	
	public void showAlertView(AlertViewStyle style, alertViewDelegate _delegate){
	// While another alert is showing, the whole call is ignored, so this callback is never stored
	// and never called.
	if (!GlobalData.IS_ALERTVIEW_SHOW) {
	
		gameObject.SetActive (true);
		GlobalData.IS_ALERTVIEW_SHOW = true;
		alertViewStyle = style;
		alertViewClickButtonIndex = _delegate;
		
		
		
		
		// Styles that are not listed in this switch, such as the Buy_* styles, keep an empty
		// message.
		string message = string.Empty;
		
		switch(alertViewStyle ){
		case AlertViewStyle.Logout:
			message = Localized.Instance.LOGOUT;
			break;
			
		case AlertViewStyle.Logout_Restart:
			message = Localized.Instance.LOGOUT_RESTART;
			break;
			
		case AlertViewStyle.Unregister:
			message = Localized.Instance.UNREGISTER;
			break;
			
		case AlertViewStyle.Unregister_Restart:
			message = Localized.Instance.UNREGISTER_RESTART;
			break;
			
		case AlertViewStyle.WithDraw_Cancel:
			message = Localized.Instance.WITHDRAW_CANCEL;
			break;
			
		case AlertViewStyle.WithDraw_Request:
			message = Localized.Instance.WITHDRAW_REQUEST;
			break;
			
		case AlertViewStyle.Need_Flower:
			message = Localized.Instance.NEED_FLOWER;
			break;
			
		case AlertViewStyle.Need_Banana:
			message = Localized.Instance.NEED_BANANA;
			break;
			
		case AlertViewStyle.Need_Coin:
			message = Localized.Instance.NEED_COIN;
			break;
			
		case AlertViewStyle.Agree_Terms:
			message = Localized.Instance.AGREE_TERMS;
			break;
			
		case AlertViewStyle.Guest_Confirm:
			message = Localized.Instance.GUEST_CONFIRM;
			break;
		
		case AlertViewStyle.Guest_DontUse:
			message = Localized.Instance.GUEST_DONTUSE;
			break;
			
		case AlertViewStyle.Mission_Take_Complete:
			message = Localized.Instance.MISSION_TAKE_COMPLETE;
			break;
			
		case AlertViewStyle.Invite_Take_Complete:
			message = Localized.Instance.INVITE_TAKE_COMPLETE;
			break;
			
		case AlertViewStyle.Heart_Block:
			message = Localized.Instance.HEART_BLOCK;
			break;
		
		case AlertViewStyle.Send_Heart_Error_16:
			message = Localized.Instance.SEND_HEART_ERROR_16;
			break;
			
		case AlertViewStyle.Send_Heart_Error_17:
			message = Localized.Instance.SEND_HEART_ERROR_17;
			break;
			
		case AlertViewStyle.Send_Heart_Error_30:
			message = Localized.Instance.SEND_HEART_ERROR_30;
			break;
			
		case AlertViewStyle.Send_Heart_Error_31:
			message = Localized.Instance.SEND_HEART_ERROR_31;
			break;
			
		case AlertViewStyle.Send_Heart_Error_32:
			message = Localized.Instance.SEND_HEART_ERROR_32;
			break;
			
		case AlertViewStyle.Send_Heart_Error_Code_Not_Found:
			message = Localized.Instance.SEND_HEART_ERROR_CODE_NOT_FOUND;
			break;
			
		case AlertViewStyle.Message_Block_User:
			message = Localized.Instance.MESSAGE_BLOCK_USER;
			break;
			
		case AlertViewStyle.Send_Invite_Yet:
			message = Localized.Instance.SEND_INVITE_YET;
			break;
			
		case AlertViewStyle.Http_Error:
			message = Localized.Instance.HTTP_ERROR;
			break;
			
		case AlertViewStyle.Purchase_Error:
			message = Localized.Instance.PURCHASE_ERROR;
			break;
			
		case AlertViewStyle.HttpRequest_Wait:
			message = Localized.Instance.HTTPREQUEST_WAIT;
			break;
			
		case AlertViewStyle.Send_Flower_Confirm:
			message = Localized.Instance.SEND_FLOWER_CONFIRM;
			break;
			
		case AlertViewStyle.Send_Invite_Confirm:
			message = Localized.Instance.SEND_INVITE_CONFIRM;
			break;
			
		case AlertViewStyle.Send_Passmsg_Confirm:
			message = Localized.Instance.SEND_PASSMSG_CONFIRM;
			break;
			
		case AlertViewStyle.Send_Flower_Complete:
			message = Localized.Instance.SEND_FLOWER_COMPLETE;
			break;
			
		case AlertViewStyle.Send_Invite_Complete:
			message = Localized.Instance.SEND_INVITE_COMPLETE;
			break;
			
		case AlertViewStyle.Send_Passmsg_Complete:
			message = Localized.Instance.SEND_PASSMSG_COMPLETE;
			break;
			
		case AlertViewStyle.Kakao_Withdraw:
			message = Localized.Instance.KAKAO_WITHDRAW;
			break;
			
		case AlertViewStyle.Not_Supported_Device:
			message = Localized.Instance.NOT_SUPPORTED_DEVICE;
			break;
			
		case AlertViewStyle.Not_Supported_China:
			message = Localized.Instance.NOT_SUPPORTED_CHINA;
			break;
			
		case AlertViewStyle.Escape:
			message = Localized.Instance.ESCAPE;
			break;
			
		case AlertViewStyle.MAXLEVEL:
			message = Localized.Instance.MAXLEVEL;
			break;
			
		};
		
		// FindChild looks only at direct children of this object, so the label must be named
		// exactly label_contents.
		GameObject label_contents = gameObject.transform.FindChild("label_contents").gameObject;
		
		// Takes the absolute value so that a negative coin amount still shows as a positive cost,
		// for example coin = -150 gives 150.
		int _coin = coin>0? coin: -1*coin;
		
		// The Buy_* styles format their own text from the counts, with the amount first and the
		// quantity second. For example, with coin -150, flower 10 and the Chinese BUY_FLOWER_3,
		// the label reads 要花费150金币购买10朵鲜花吗？.
		switch(alertViewStyle ){
		case AlertViewStyle.Buy_Flower:
			label_contents.GetComponent<UILabel>().text =string.Format(Localized.Instance.BUY_FLOWER_3,  _coin, flower )  ;
			break;
			
		case AlertViewStyle.Buy_Banana:
			label_contents.GetComponent<UILabel>().text = string.Format(Localized.Instance.BUY_BANANA_3, cash, banana)  ;
			break;
			
		case AlertViewStyle.Buy_Coin:
			label_contents.GetComponent<UILabel>().text =string.Format(Localized.Instance.BUY_COIN_2,  cash, _coin)  ;
			break;
		case AlertViewStyle.Send_Flower_Confirm:
		case AlertViewStyle.Send_Invite_Confirm:
		case AlertViewStyle.Send_Passmsg_Confirm:
		case AlertViewStyle.Send_Flower_Complete:
		case AlertViewStyle.Send_Invite_Complete:	
			// Joins the name and the message with one space, so an empty localized message leaves
			// only the name and the space.
			label_contents.GetComponent<UILabel>().text = string.Format("{0} {1}", toPlayerName, message);
			break;
			
		default:
			label_contents.GetComponent<UILabel>().text = string.Format("{0}", message);
			break;
			
		};
		
		// The close button is found by its absolute scene path under UI Root, not relative to this
		// object.
		GameObject btn = GlobalFunction.Instance.FindChild("UI Root/Anchor_AlertView", "button_close");
		
		switch(alertViewStyle ){
		
		// These styles hide the close button, so the OK button is the only way to dismiss them.
		case AlertViewStyle.Logout_Restart:
		case AlertViewStyle.Unregister_Restart:
		case AlertViewStyle.WithDraw_Request:
		case AlertViewStyle.Mission_Take_Complete:
		case AlertViewStyle.Invite_Take_Complete:	
		case AlertViewStyle.Http_Error:
		case AlertViewStyle.Purchase_Error:
		case AlertViewStyle.Kakao_Withdraw:	
			btn.SetActive(false);
			break;
			
		default:
			btn.SetActive(true);
			break;
			
		};
	
	
	
	}
	
	}
	
	/// <summary>
	/// Acts on the object returned by findAlertView, not on this instance. It clears both global
	/// flags before calling the callback, so the callback can open a new alert without the
	/// IS_ALERTVIEW_SHOW guard ignoring it.
	/// </summary>
	public void alertViewOKBtnPressed(){
	
		GlobalData.isOnBuyflowerdialog = false;
	
		GameObject aView = GlobalFunction.Instance.findAlertView();
		aView.SetActive(false);
		
		GlobalData.IS_ALERTVIEW_SHOW = false;
		
		aView.GetComponent<AlertView>().buttonIndex = GlobalData.ALERTVIEW_OK;
		
		aView.GetComponent<AlertView>().alertViewClickButtonIndex (aView.GetComponent<AlertView>());
	
	}
	
	/// <summary>
	/// Does the same work as the OK handler but records ALERTVIEW_CLOSE, so callbacks tell the two
	/// buttons apart only through buttonIndex.
	/// </summary>
	public void alertViewCancelBtnPressed(){
	
		GlobalData.isOnBuyflowerdialog = false;
	
		GameObject aView = GlobalFunction.Instance.findAlertView();
		aView.SetActive(false);
		
		GlobalData.IS_ALERTVIEW_SHOW = false;
		
		aView.GetComponent<AlertView>().buttonIndex = GlobalData.ALERTVIEW_CLOSE;
		
		aView.GetComponent<AlertView>().alertViewClickButtonIndex (aView.GetComponent<AlertView>());
	
	}
	
}
