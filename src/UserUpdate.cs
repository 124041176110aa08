/*
 * Saves and restores the player's progress through the Kakao account's private data.
 * getPrivateData gathers fields of the JsonData singleton, the mission and daily-check states from
 * GlobalData and the three owned-item lists into one LitJson object, and returns its UTF-8 JSON as
 * Base64. setPrivateDataToSingleTonData decodes such a string and writes every value back into
 * JsonData and the GlobalData arrays. userUpdateForKakao adds flowers, sends the encoded data with
 * KakaoNativeExtension.updateUser and passes the outcome to the caller's delegates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UserUpdate : MonoBehaviour {

	private static UserUpdate _instance = null;
	public static UserUpdate Instance
	{
		get
		{
			// Each get searches the scene again and overwrites _instance, so the cached field
			// never skips the lookup.
			_instance = FindObjectOfType(typeof(UserUpdate)) as UserUpdate;
			
			if (!_instance) {
				_instance = new GameObject("UserUpdate").AddComponent(typeof(UserUpdate)) as UserUpdate;
				
				// Only an object created here survives scene loads; one found in the scene keeps
				// its own lifetime.
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}
	
	
	
	public delegate void delegateUserUpdateForKakaoSuccess();
	public delegate void delegateUserUpdateForKakaoFail(string message);
	
	// Adds flower, then stores the private data in the Kakao account (the caller updates the game server itself)
	public void userUpdateForKakao(int flower, delegateUserUpdateForKakaoSuccess successDelegate, delegateUserUpdateForKakaoFail failDelegate){
		
		// flower is held as text: "120" plus 30 gives "150". Text that is not an integer makes
		// int.Parse throw before anything is sent.
		JsonData.Instance.flower = (int.Parse(JsonData.Instance.flower)+flower).ToString();
		
		// getPrivateData already returns Base64 text; updateUser receives that text's UTF-8 bytes,
		// with the flowers just added included.
		byte[] privateData = Encoding.UTF8.GetBytes(getPrivateData());
		KakaoNativeExtension.Instance.updateUser(privateData, 
			delegate() {
				Debug.Log("userUpdateForKakao Success!");
				successDelegate();
			}, 
			delegate(string status, string message) {
				Debug.Log("userUpdateForKakao Error! : "+status+", "+message);
				failDelegate(message);
			});
	}
	
	// Private data: SaveData fields, itemData = [characters, items, weapons], flower, coin, banana,
	// as Base64 of the JSON
	public string getPrivateData(){
		
		JsonData data = JsonData.Instance;
		LitJson.JsonData privateData = new LitJson.JsonData();
		
		// The two state strings are rebuilt from the GlobalData arrays first, so the saved text
		// follows the current states.
		data.mission = getStates(GlobalData.missionIsComplete, GlobalData.missionData);
		data.dailyCheck = getStates(GlobalData.dailyCheckIsComplete, GlobalData.dailyCheckData);
		privateData[JsonCommon.SaveData.totalPlay] = data.totalPlay;
		privateData[JsonCommon.SaveData.totalDis] = data.totalDis;
		privateData[JsonCommon.SaveData.highScore] = data.highScore;
		privateData[JsonCommon.SaveData.highDis] = data.highDis;
		privateData[JsonCommon.SaveData.curWeapon] = data.curWeapon;
		privateData[JsonCommon.SaveData.curCharacter] = data.curCharacter;
		privateData[JsonCommon.SaveData.mission] = data.mission;
		privateData[JsonCommon.SaveData.weeklyDis] = data.weeklyDis;
		privateData[JsonCommon.SaveData.dailyCount] = data.dailyCount;
		privateData[JsonCommon.SaveData.dailyDate] = data.dailyDate;
		privateData[JsonCommon.SaveData.dailyCheck] = data.dailyCheck;
		privateData[JsonCommon.SaveData.inviteReceive] = data.inviteReceive;
		privateData[JsonCommon.SaveData.inviteLastDate] = data.inviteLastDate;
		
		List<JsonData.Item>[] itemData = new List<JsonData.Item>[] { data.arrayHaveCharacter, data.arrayHaveItem, data.arrayHaveWeapon };
		// Serializing and reparsing turns the three lists into a LitJson array of three arrays;
		// the reader relies on this order: index 0 characters, 1 items, 2 weapons.
		privateData[JsonCommon.SaveData.itemData] = LitJson.JsonMapper.ToObject(LitJson.JsonMapper.ToJson(itemData));
		
		privateData[JsonCommon.User.flower] = data.flower;
		privateData[JsonCommon.User.coin] = data.coin;
		privateData[JsonCommon.User.banana] = data.banana;
		
		return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(privateData.ToJson()));
	}
	
	public void setPrivateDataToSingleTonData(string privateDataString){
		
		JsonData data = JsonData.Instance;
		// The string must be Base64 of UTF-8 JSON as getPrivateData writes it; otherwise decoding
		// or parsing throws before any field changes.
		LitJson.JsonData privateData = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(System.Convert.FromBase64String(privateDataString)));
		
		data.totalPlay = (int)privateData[JsonCommon.SaveData.totalPlay];
		data.totalDis = (int)privateData[JsonCommon.SaveData.totalDis];
		data.highScore = (int)privateData[JsonCommon.SaveData.highScore];
		data.highDis = (int)privateData[JsonCommon.SaveData.highDis];
		data.curWeapon = getString(privateData, JsonCommon.SaveData.curWeapon);
		data.curCharacter = getString(privateData, JsonCommon.SaveData.curCharacter);
		data.mission = getString(privateData, JsonCommon.SaveData.mission);
		data.weeklyDis = (int)privateData[JsonCommon.SaveData.weeklyDis];
		data.dailyCount = (int)privateData[JsonCommon.SaveData.dailyCount];
		data.dailyDate = getString(privateData, JsonCommon.SaveData.dailyDate);
		data.dailyCheck = getString(privateData, JsonCommon.SaveData.dailyCheck);
		data.inviteReceive = getString(privateData, JsonCommon.SaveData.inviteReceive);
		data.inviteLastDate = getString(privateData, JsonCommon.SaveData.inviteLastDate);
		// Runs after mission and dailyCheck are read, since it parses those strings into the
		// arrays.
		setStates(data.mission, GlobalData.missionIsComplete);
		setStates(data.dailyCheck, GlobalData.dailyCheckIsComplete);
		
		List<JsonData.Item>[] itemData = LitJson.JsonMapper.ToObject<List<JsonData.Item>[]>(privateData[JsonCommon.SaveData.itemData].ToJson());
		// Called before the three AddRange calls, which append to whatever the lists then hold.
		data.clearItemData();
		data.arrayHaveCharacter.AddRange(itemData[0]);
		data.arrayHaveItem.AddRange(itemData[1]);
		data.arrayHaveWeapon.AddRange(itemData[2]);
		
		data.flower = getString(privateData, JsonCommon.User.flower);
		data.coin = getString(privateData, JsonCommon.User.coin);
		data.banana = getString(privateData, JsonCommon.User.banana);
	}
	
	// The mission and daily check states live in the arrays; the save keeps them as "key=state&key=state"
	private string getStates(int[] states, string[,] keys){
		StringBuilder sb = new StringBuilder();
		for(int i = 0; i < states.Length; i++) {
			// Only column 0 of keys is written: keys {"a","b"} with states {1,0} give "a=1&b=0",
			// and an empty states array gives "".
			sb.AppendFormat(i == 0 ? "{0}={1}" : "&{0}={1}", keys[i, 0], states[i]);
		}
		return sb.ToString();
	}
	
	// A string with another number of entries than the array leaves the array as it is
	private void setStates(string saved, int[] states){
		string[] splits = string.IsNullOrEmpty(saved) ? new string[0] : saved.Split('&');
		// Entries are matched by position, not by key: "a=1&b=0" sets states[0]=1 and states[1]=0.
		// An entry without '=' throws.
		if(splits.Length == states.Length) {
			for(int i = 0; i < splits.Length; i++) {
				states[i] = int.Parse(splits[i].Split('=')[1]);
			}
		}
	}
	
	private string getString(LitJson.JsonData privateData, string key){
		// A key holding JSON null yields null rather than text.
		return privateData[key] == null ? null : privateData[key].ToString();
	}
	
}
