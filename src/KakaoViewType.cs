/*
 * View identifiers as integers, with Login at 0 as the default.
 */

public enum KakaoViewType : int
{
	Login, 
	Main, 
	Friends, 
	Leaderboard, 
	Messages, 
	GameFriends, 
	Test
}
