/*
 * Names Kakao SDK operations such as login, messaging, leaderboards and game-friend loading as
 * integer codes. Unknown is 0, so a default value reads as Unknown.
 */

public enum KakaoAction : int
{
	Unknown, 
	Init, 
	Authorized, 
	Login, 
	LoginWebview, 
	LocalUser, 
	Friends, 
	SendMessage, 
	SendImageMessage, 
	SendInviteImageMessage, 
	PostToKakaoStory, 
	Logout, 
	Unregister, 
	Token, 
	ShowAlertMessage, 
	Test, 
	LoadGameInfo, 
	LoadGameUserInfo, 
	UpdateUser, 
	UseHeart, 
	UpdateResult, 
	UpdateMultipleResults, 
	LoadLeaderboard, 
	BlockMessage, 
	SendGameMessage, 
	SendInviteGameMessage, 
	LoadGameFriends, 
	LoadGameMessages, 
	AcceptGameMessage, 
	AcceptAllGameMessages, 
	DeleteUser
}
