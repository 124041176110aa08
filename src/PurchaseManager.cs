/*
 * Keeps this object alive across scene loads and initializes the purchase SDK at start.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(this);
	}
	
	void Start ()
	{
		Purchase.SdkInit();
	}
}
