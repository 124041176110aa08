/*
 * Wraps an Android Java plugin singleton for in-app purchase and related calls. The static
 * constructor fetches the instance once on Android. Every method returns early on other platforms,
 * where IsFirstStart and IsJS return true and getCarrier returns 0.
 */
using UnityEngine;

public class Purchase
{
    static AndroidJavaObject _plugin;

    static Purchase()
    {
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
	
		// The using block disposes the class handle, while the returned instance is kept in
		// _plugin for every later call.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.dorreto.doong.ChinaInAppPurchase")) { 
			_plugin = jc.CallStatic<AndroidJavaObject>("instance");
		} 
    }
	
	public static void BuyItem(string item)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		_plugin.Call("InAppBuyItem", item);
	}
	
	public static void SdkInit()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		_plugin.Call("InAppInit");
	}
	
	public static void ExitGame()
	{		
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		_plugin.Call("exitGame");
	}

    public static bool IsFirstStart()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return true;
        }

        return _plugin.Call<bool>("IsFirstStart");
    }

    public static bool IsJS()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return true;
        }

        return _plugin.Call<bool>("IsJS");
    }

    public static int getCarrier()
    {
		if (Application.platform != RuntimePlatform.Android)
        {
			return 0;
		}

		return _plugin.Call<int>("getCarrier");
    }

    public static void moreGames()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        _plugin.Call("moreGames");
    }
}
