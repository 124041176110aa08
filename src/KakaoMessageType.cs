/*
 * Message kinds as integers, with Unknown at 0 as the default.
 */
using System.Runtime.CompilerServices;

public enum KakaoMessageType : int
{
	Unknown, 
	Message, 
	ImageMessage, 
	GameMessage
}
