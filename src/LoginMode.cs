/*
 * The title screen branches on Kakao, Guest and China. None is 0.
 */
using System.Runtime.CompilerServices;

public enum LoginMode : int
{
	None, 
	Kakao, 
	Guest, 
	China
}
