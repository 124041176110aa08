/*
 * Integer codes for JSON data actions. UnKnown is 0, so an uninitialized value reads as UnKnown.
 */

public enum JsonAction : int
{
	UnKnown, 
	GameInfo, 
	UserInsert, 
	UserUpdatePlayTime, 
	UpdateUser, 
	Withdraw, 
	UserMoneyUpdate, 
	UserSelect, 
	ItemInsert, 
	ItemUpdate, 
	ItemSelect, 
	LogInsert, 
	InviteInsert, 
	InviteSelect, 
	InviteUpdate, 
	PurchaseInsert, 
	CurrentNoticeList
}
