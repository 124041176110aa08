/*
 * The title screen branches on Kakao, Guest and China. None is 0.
 */

public enum LoginMode : int
{
	None, 
	Kakao, 
	Guest, 
	China
}
