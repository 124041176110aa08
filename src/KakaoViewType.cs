/*
 * View identifiers as integers, with Login at 0 as the default.
 */
using System.Runtime.CompilerServices;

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
