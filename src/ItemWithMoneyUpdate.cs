/*
 * Chains three server requests for one change to items and money. itemWithMoneyUpdate starts an
 * item update, its success starts an item select, and that success starts a money update. After
 * that the caller's complete delegate runs. An error at any step goes to the caller's error
 * delegate and stops the chain. checkMoney separately applies signed banana and coin amounts to
 * the balances held in JsonData and logs each nonzero change.
 */
using UnityEngine;

public class ItemWithMoneyUpdate : MonoBehaviour {

	private static ItemWithMoneyUpdate _instance = null;
	public static ItemWithMoneyUpdate Instance
	{
		get
		{
			_instance = FindObjectOfType(typeof(ItemWithMoneyUpdate)) as ItemWithMoneyUpdate;
			
			if (!_instance) {
				_instance = new GameObject("ItemWithMoneyUpdate").AddComponent(typeof(ItemWithMoneyUpdate)) as ItemWithMoneyUpdate;
				
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}
	
	
	
	public delegate void delegateItemWithMoneyUpdateComplete();
	public delegate void delegateItemWithMoneyUpdateError(string message);
	
	public delegateItemWithMoneyUpdateComplete itemWithMoneyUpdateComplete;
	public delegateItemWithMoneyUpdateError itemWithMoneyUpdateError;
	
	public void itemWithMoneyUpdate(string itemCode, int level1, int level2, delegateItemWithMoneyUpdateComplete completeDelegate, delegateItemWithMoneyUpdateError errorDelegate){
		
		// The caller's delegates are kept in fields, so starting a second update before the first
		// ends makes both report to the second caller's delegates.
		itemWithMoneyUpdateComplete = completeDelegate;
		itemWithMoneyUpdateError = errorDelegate;
		
		JsonRequestHandler.Instance.ItemUpdate(itemCode, level1, level2, jsonItemUpdateComplete, jsonItemUpdateError);

	}
	
	// For ItemUpdate
	private void jsonItemUpdateComplete() {
		Debug.Log("jsonItemUpdateComplete Success!");
		JsonRequestHandler.Instance.ItemSelect(jsonItemSelectComplete, jsonItemSelectError);
    }
	
	private void jsonItemUpdateError(string message){
		Debug.Log("jsonItemUpdateError Error! : "+message);
		itemWithMoneyUpdateError(message);
	}
	
	// For itemSelect
	private void jsonItemSelectComplete() {
		Debug.Log("jsonItemSelectComplete Success!");
		JsonRequestHandler.Instance.UserMoneyUpdate(jsonUserMoneyUpdateComplete, jsonUserMoneyUpdateError);

	}
	
	private void jsonItemSelectError(string message){
		Debug.Log("jsonItemSelectError Success!");
		itemWithMoneyUpdateError(message);
	}
	
	// For userMoneyUpdate
	private void jsonUserMoneyUpdateComplete() {
		Debug.Log("jsonUserMoneyUpdateComplete Success!");
		itemWithMoneyUpdateComplete();
	}
	
	private void jsonUserMoneyUpdateError(string message){
		Debug.Log("jsonUserMoneyUpdateError Error! : "+message);
		itemWithMoneyUpdateError(message);
	}


	
	
	
	/// <summary>
	/// Both amounts are checked before either balance changes, so a shortfall in one leaves both
	/// balances untouched. Example: with a banana balance of "100" and banana = -30, the check
	/// passes because 100 &gt;= 30, the balance becomes "70" and a BananaUse log is sent with
	/// "-30". A zero amount sends no log.
	/// </summary>
	public bool checkMoney(int banana, int coin){
		
		if(checkBanana(banana) && checkCoin(coin)){
			print("banana = "+banana);
			// Balances are stored as strings, so each is parsed, adjusted and written back.
			// int.Parse throws if the stored text is not a whole number.
			JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana)+banana).ToString();
			JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin)+coin).ToString();
			
			if(banana == 0){
				
			}else if(banana < 0){
				AdminLog.Instance.SendLog(LogType.BananaUse, banana.ToString());
			}else{
				AdminLog.Instance.SendLog(LogType.BananaCharge, banana.ToString());
			}
			
			if(coin == 0){
				
			}else if(coin < 0){
				AdminLog.Instance.SendLog(LogType.CoinUse, coin.ToString());
			}else{
				AdminLog.Instance.SendLog(LogType.CoinCharge, coin.ToString());
			}
			
			return true;
		}else{
			return false;
		}
		
	}
	
	private bool checkBanana(int count){
		// A positive amount is a charge and always passes. A negative amount passes only if the
		// balance covers its absolute value.
		if(count > 0) return true;
		
		if(int.Parse(JsonData.Instance.banana) >= (-1)*count)return true;
		return false;
	}
	
	private bool checkCoin(int count){
		if(count > 0) return true;
		
		if(int.Parse(JsonData.Instance.coin) >= (-1)*count)return true;
		return false;
	}
	
}
