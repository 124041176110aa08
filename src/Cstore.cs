/*
 * A uniSWF overlay camera behaviour with nothing added to the base class.
 */
using UnityEngine;

public class Cstore : MovieClipOverlayCameraBehaviour {
	
}
