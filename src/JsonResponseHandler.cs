/*
 * Holds the callback delegate types and one completion and one error callback slot for each server
 * request kind. JsonRequestHandler fills a pair of slots just before sending a request and, when
 * the reply arrives, calls the completion slot for that action, so each slot holds only the most
 * recently registered callback. Access goes through Instance, which finds or creates a single
 * persistent object.
 */
using UnityEngine;

public class JsonResponseHandler : MonoBehaviour 
{
    #region delegate
    /// <summary>
    /// Completion delegates take no arguments, except the purchase one. Error delegates receive a
    /// message string, and JsonRequestHandler passes "101" for UserInsert.
    /// </summary>
    public delegate void delegateGameInfoComplete();
    public delegate void delegateGameInfoError(string message);
    public delegate void delegateUserInsertComplete();
    public delegate void delegateUserInsertError(string message);
	public delegate void delegateUserUpdatePlayTimeComplete();
	public delegate void delegateUserUpdatePlayTimeError(string message);
	public delegate void delegateUpdateUserComplete();
	public delegate void delegateUpdateUserError(string message);
	public delegate void delegateWithdrawComplete();
	public delegate void delegateWithdrawError(string message);
	public delegate void delegateUserMoneyUpdateComplete();
	public delegate void delegateUserMoneyUpdateError(string message);
	public delegate void delegateUserSelectComplete();
	public delegate void delegateUserSelectError(string message);
	public delegate void delegateItemInsertComplete();
	public delegate void delegateItemInsertError(string message);
	public delegate void delegateItemUpdateComplete();
	public delegate void delegateItemUpdateError(string message);
	public delegate void delegateItemSelectComplete();
	public delegate void delegateItemSelectError(string message);
	public delegate void delegateInviteInsertComplete();
	public delegate void delegateInviteInsertError(string message);
	public delegate void delegateInviteSelectComplete();
	public delegate void delegateInviteSelectError(string message);
	public delegate void delegateInviteUpdateComplete();
	public delegate void delegateInviteUpdateError(string message);
	
	/// <summary>
	/// Receives the price string that JsonRequestHandler kept from the PurchaseInsert call.
	/// </summary>
	public delegate void delegatePurchaseInsertComplete(string price);
	public delegate void delegatePurchaseInsertError(string message);
	
	public delegate void delegateCurrentNoticeListComplete();
	public delegate void delegateCurrentNoticeListError(string message);
	#endregion 
	
	#region cashing
	/// <summary>
	/// Each pair is written by the JsonRequestHandler method with the same action name and read by
	/// its WaitForRequest. There is no queue, so registering a second request of the same kind
	/// replaces the first caller's callbacks.
	/// </summary>
	public delegateGameInfoComplete jsonGameInfoComplete;
    public delegateGameInfoError jsonGameInfoError;
	
	public delegateUserInsertComplete jsonUserInsertComplete;
    public delegateUserInsertError jsonUserInsertError;
	
	public delegateUserUpdatePlayTimeComplete jsonUserUpdatePlayTimeComplete;
	public delegateUserUpdatePlayTimeError jsonUserUpdatePlayTimeError;
	
	public delegateUpdateUserComplete jsonUpdateUserComplete;
	public delegateUpdateUserError jsonUpdateUserError;
	
	public delegateWithdrawComplete jsonWithdrawComplete;
	public delegateWithdrawError jsonWithdrawError;
	
	public delegateUserMoneyUpdateComplete jsonUserMoneyUpdateComplete;
	public delegateUserMoneyUpdateError jsonUserMoneyUpdateError;
	
	public delegateUserSelectComplete jsonUserSelectComplete;
	public delegateUserSelectError jsonUserSelectError;
	
	public delegateItemInsertComplete jsonItemInsertComplete;
	public delegateItemInsertError jsonItemInsertError;
	
	public delegateItemUpdateComplete jsonItemUpdateComplete;
	public delegateItemUpdateError jsonItemUpdateError;
	
	public delegateItemSelectComplete jsonItemSelectComplete;
	public delegateItemSelectError jsonItemSelectError;
	
	public delegateInviteInsertComplete jsonInviteInsertComplete;
	public delegateInviteInsertError jsonInviteInsertError;
	
	public delegateInviteSelectComplete jsonInviteSelectComplete;
	public delegateInviteSelectError jsonInviteSelectError;
	
	public delegateInviteUpdateComplete jsonInviteUpdateComplete;
	public delegateInviteUpdateError jsonInviteUpdateError;
	
	public delegatePurchaseInsertComplete jsonPurchaseInsertComplete;
	public delegatePurchaseInsertError jsonPurchaseInsertError;
	
	public delegateCurrentNoticeListComplete jsonCurrentNoticeListComplete;
	public delegateCurrentNoticeListError jsonCurrentNoticeListError;
	#endregion
	
	static JsonResponseHandler _instance = null;
	
	/// <summary>
	/// Searches the scene on every access instead of trusting the cached field. If nothing is
	/// found, it creates a GameObject named JsonResponseHandler, and DontDestroyOnLoad keeps the
	/// stored callbacks alive across scene loads while replies are pending.
	/// </summary>
	public static JsonResponseHandler Instance 
	{    
		get 
		{        
			_instance = FindObjectOfType(typeof(JsonResponseHandler)) as JsonResponseHandler;
			if (!_instance) 
			{            
    			_instance = new GameObject("JsonResponseHandler").AddComponent(typeof(JsonResponseHandler)) as JsonResponseHandler;        
			    DontDestroyOnLoad(_instance);
			}
			return _instance;   
		}
	}
	
	public void init()
	{
		
    }

}
