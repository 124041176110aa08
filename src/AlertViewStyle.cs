/// <summary>
/// Styles passed to AlertView.showAlertView to pick an alert's content. Each value is its
/// declaration position, counted from 0.
/// </summary>
public enum AlertViewStyle : int
{
	Logout, 
	Logout_Restart, 
	Unregister, 
	Unregister_Restart, 
	WithDraw_Cancel, 
	WithDraw_Request, 
	Coin_charge, 
	Need_Flower, 
	Need_Banana, 
	Need_Coin, 
	Buy_Flower, 
	Buy_Banana, 
	Buy_Coin, 
	Agree_Terms, 
	Guest_Confirm, 
	Guest_DontUse, 
	Mission_Take_Complete, 
	Invite_Take_Complete, 
	Heart_Block, 
	/// <summary>
	/// The numeric suffix is not the value: Send_Heart_Error_16 is 19.
	/// </summary>
	Send_Heart_Error_16, 
	Send_Heart_Error_17, 
	Send_Heart_Error_30, 
	Send_Heart_Error_31, 
	Send_Heart_Error_32, 
	Send_Heart_Error_Code_Not_Found, 
	Message_Block_User, 
	Send_Invite_Yet, 
	Http_Error, 
	Purchase_Error, 
	HttpRequest_Wait, 
	Send_Flower_Confirm, 
	Send_Invite_Confirm, 
	Send_Passmsg_Confirm, 
	Send_Flower_Complete, 
	Send_Invite_Complete, 
	Send_Passmsg_Complete, 
	Kakao_Withdraw, 
	Not_Supported_Device, 
	Not_Supported_China, 
	Escape, 
	/// <summary>
	/// Equals 40, the number of styles declared before it.
	/// </summary>
	MAXLEVEL
}
