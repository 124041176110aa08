/*
 * Message kinds as integers, with Unknown at 0 as the default.
 */

public enum KakaoMessageType : int
{
	Unknown, 
	Message, 
	ImageMessage, 
	GameMessage
}
