/*
 * Region values as integers: Korea is 0 and China is 1.
 */
using System.Runtime.CompilerServices;

public enum Local : int
{
	Korea, 
	China
}
