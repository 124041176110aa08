/*
 * Connects the Unity game with the current Android activity. Outgoing methods get the activity
 * from UnityPlayer.currentActivity and call a named Java method on it. The single-string public
 * methods in the Delegate(android) region are the receivers, which that region marks as called
 * from Android. Callers must register delegates first, sendAndroidToMessage for token and version
 * and setIABDelegate for consumes, because the receivers call those delegates directly. Instance
 * finds or creates the one persistent object that hosts these receivers.
 */
using UnityEngine;

public class AndroidAPIManager : MonoBehaviour {
	
#region Attribute
	
	private static AndroidAPIManager _instance = null;
	public static AndroidAPIManager Instance {
		get {
			// Searches the scene on every access rather than returning the cached _instance first.
			// If nothing is found, it creates a GameObject named "AndroidAPIManager" and keeps it
			// across scene loads.
			_instance =  FindObjectOfType(typeof(AndroidAPIManager)) as AndroidAPIManager;
			if(!_instance)
			{
				GameObject obj = new GameObject();
				obj.name = "AndroidAPIManager";
				_instance = obj.AddComponent(typeof(AndroidAPIManager)) as AndroidAPIManager;
				DontDestroyOnLoad(_instance);
			}

			return _instance;
		}
	}
	
	public delegate void androidAPIGetDataDelegate();
	public androidAPIGetDataDelegate androidGetDataComplete;

	public delegate void androidPurchaseDelegate(string itemCode);
	public androidPurchaseDelegate androidPurchaseComplete;

	public delegate void androidConsumeDelegate(string itemCode);
	public androidConsumeDelegate androidConsumeComplete;

	public string deviceToken;
	public string version;
	
#endregion Attribute
	
#region Method
	
	// ============================================ android get data
	public void sendAndroidToMessage(androidAPIGetDataDelegate _delegate)
	{
		// Stored before the Java call so that setDeviceTokenWithVersion can invoke it when the
		// reply arrives.
		androidGetDataComplete = _delegate;
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			//获取设备令牌和版本
			jo.Call("getDeviceTokenWithVersion");
		}
	}
	
	// ============================================ android send message
	public void emailSend()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			//邮件发送
			jo.Call("sendEmail", GlobalData.EMAIL_ADDRESS);
		}
	}
		
	/// <summary>
	/// The flag crosses to Java as the string "true" or "false", not as a bool.
	/// </summary>
	public void setPushRegist( bool registerd )
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			//推送信息注册
			if(registerd)
				jo.Call("setPushRegister","true");
			else
				jo.Call("setPushRegister","false");
		}
	}
	
	public void getPushInfo()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			//推送信息
			jo.Call("getPushInfo");
		}
	}
	
#region android -> IAB for google
	/// <summary>
	/// Must run before any consume result arrives, since consumeSuccess invokes
	/// androidConsumeComplete without checking it.
	/// </summary>
	public void setIABDelegate(androidPurchaseDelegate _purchaseDelegate, androidConsumeDelegate _consumeDelegate)
	{
		androidPurchaseComplete = _purchaseDelegate;
		androidConsumeComplete = _consumeDelegate;
	}
	
	public void purchaseRequest(string itemCode)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			jo.Call("requestPurchase",itemCode);
		}
	}
	
	public void consumeRequest(string itemCode)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			jo.Call("consumePurchase",itemCode);
		}
	}
#endregion android -> IAB for google

#endregion Method
	
#region Delegate(android)
	/// <summary>
	/// Expects "token&amp;version". For example, "abc&amp;1.2" sets deviceToken "abc" and version
	/// "1.2". Input without '&amp;' gives a one-element array, so data[1] throws before the
	/// delegate runs.
	/// </summary>
	public void setDeviceTokenWithVersion(string str)
	{
		string[] data = str.Split('&');
		deviceToken = data[0];
		version = data[1];
		 
		// Requires sendAndroidToMessage to have set this delegate earlier.
		androidGetDataComplete();
	}
	
	//init setting with google push message. 
	public void setPushInfo(string force)
	{
		// Goes through the project's Debug wrapper, so nothing is logged when isDebugBuild is
		// false.
		Debug.LogError("setPushInfo : " + force);
		// Null or empty input leaves GlobalData.isPushToken unchanged. Only the exact,
		// case-sensitive texts "True" and "False" change it, and any other value is ignored.
		if(force==null || force.Equals(string.Empty))
		{
			return;
		}
		
		if(force.Equals("True"))
			GlobalData.isPushToken = true;
		else if(force.Equals("False"))
			GlobalData.isPushToken = false;
		
	}
	
	public void OnPause()
	{
		Debug.Log("OnPause");
	}
	
	public void OnResume()
	{
		Debug.Log("OnResume");
	}
	
#region Delegate(Android) -> IAB for google
	// call from Android (Java) to Unity.. 
	public void purchaseSuccess(string itemCode)
	{
		// The item is granted only while Manager._instance exists; otherwise the success report is
		// dropped.
		if(Manager._instance != null)
		{
			Purchase.BuyItem(itemCode);
		}
	}
	
	public void purchaseFailed(string itemCode)
	{
		// Every case only breaks, and unlisted codes match nothing, so a failed purchase changes
		// no state here for any code.
		switch(itemCode)
		{
			case "banana_5000_from_2" : // banana item
			break;
			
			case "banana_25000_from_8" : // banana item
			break;
			
			case "banana_50000_from_15" : // banana item
			break;
			
			case "banana_120000_from_30" : // banana item
			break;
			
			case "coin_20_from_2" : // coin item
			break;
			
			case "coin_70_from_6" : // coin item
			break;
			
			case "coin_140_from_10" : // coin item
			break;
			
			case "coin_600_from_30" : // coin item
			break;
			
			
			case "cost_effective_from_5" :
			break;
			
			case "unlock_wood_from_3" : // unlock item
			break;
			
			case "unlock_toy_from_5" : // unlock item
			break;
			
			case "unlock_pink_from_8" : // unlock item
			break;
			
			case "unlock_ping_from_12" : // unlock item
			break;
			
			
			case "onekey_fulllevel_for_monkey_from_20" : // upgrade item
			break;
			
			case "onekey_fulllevel_for_wood_from_20" : // upgrade item
			break;
			
			case "onekey_fulllevel_for_toy_from_20" : // upgrade item
			break;
			
			case "onekey_fulllevel_for_pink_from_20" : // upgrade item
			break;
			
			case "onekey_fulllevel_for_ping_from_20" : // upgrade item
			break;
			
			
			case "unlock_coconut_from_2" : // unlock item
			break;
			
			case "unlock_stone_from_5" : // unlock item
			break;
			
			case "onekey_fulllevel_for_banana_from_6" : // upgrade item
			break;
			
			case "onekey_fulllevel_for_coconut_from_6" : // upgrade item
			break;
			
			case "onekey_fulllevel_for_stone_from_6" : // upgrade item
			break;
			
		    case "unlock_allrole_from_25" :
		    break;
            
			case "newuser_gift_from_3" :
			break;
			
			case "hyper_gift_from_10" :
			break;
			
			case "daily_recover_from_01" :
			break;
        }
	}
	
	public void consumeSuccess(string itemCode)
	{
		// Forwards the code to the delegate registered by setIABDelegate.
		androidConsumeComplete(itemCode);
	}
#endregion Delegate(Android) -> IAB for google

#endregion Delegate(android)
}
