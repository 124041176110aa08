/*
 * Region values as integers: Korea is 0 and China is 1.
 */

public enum Local : int
{
	Korea, 
	China
}
