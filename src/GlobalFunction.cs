// 사운드, 이펙트 사용유무
// Alert
using UnityEngine;
using System.Collections;

using System;
using System.Text;
using System.Security.Cryptography;

public class GlobalFunction : MonoBehaviour {


	private static GlobalFunction _instance = null;
	public static GlobalFunction Instance
	{
		get
		{
			// Each read searches the scene with FindObjectOfType. Only when none is found is a
			// component created, initialized and kept across scene loads, so init runs only for a
			// component made here.
			_instance = FindObjectOfType(typeof(GlobalFunction)) as GlobalFunction;
			
			if (!_instance) {
				_instance = new GameObject("GlobalFunction").AddComponent(typeof(GlobalFunction)) as GlobalFunction;
				_instance.init();
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}

	public bool isSound = false;
	public bool isEffect = false;
	
	public bool isPlayMainSuperworth = false;
	public DateTime startTime { get; set;}
	public double playTime { get; set;}
	
	void init(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes the first
		// branch. That branch turns sound and effects on and stores the flag, so later launches
		// read the saved choices instead.
		int isFirstLogin = PlayerPrefs.GetInt(Define.LocalSaveData.IS_FIRST_LOGIN);
		if(isFirstLogin == 0){
			PlayerPrefs.SetInt(Define.LocalSaveData.IS_SOUND, 1);
			PlayerPrefs.SetInt(Define.LocalSaveData.IS_EFFECT, 1);
			
			PlayerPrefs.SetInt(Define.LocalSaveData.IS_FIRST_LOGIN, 1);
			
			isSound = true;
			isEffect = true;
		}else{
			if(PlayerPrefs.GetInt(Define.LocalSaveData.IS_SOUND) == 1) isSound = true;
			else isSound = false;
			
			if(PlayerPrefs.GetInt(Define.LocalSaveData.IS_EFFECT) == 1) isEffect = true;
			else isEffect = false;
		}
		
		
	}
	
	public GameObject findAlertView(){
		
		GameObject dialogRoot = GameObject.Find("UI Root");
		// Passing true includes inactive objects, so a hidden alert view is still found. The array
		// also contains the root's own Transform.
		Transform[] transforms = dialogRoot.GetComponentsInChildren<Transform>(true);
		
		if(transforms == null)
			return null;
		
		int length = transforms.Length;
		// Returns the first match in the order GetComponentsInChildren gives, so a later object
		// with the same name is never reached.
		for(int i=0;i<length;i++)
		{
			if(transforms[i].name == "Anchor_AlertView") {
				return transforms[i].gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same search as findAlertView with both names supplied. GameObject.Find only finds an active
	/// object, so rootName must name one that is active.
	/// </summary>
	public GameObject FindChild(string  rootName, string childName){
		
		GameObject dialogRoot = GameObject.Find(rootName);
		Transform[] transforms = dialogRoot.GetComponentsInChildren<Transform>(true);
		
		if(transforms == null)
			return null;
		
		int length = transforms.Length;
		for(int i=0;i<length;i++)
		{
			if(transforms[i].name == childName) {
				return transforms[i].gameObject;
			}
		}
		return null;
	}
	
	
	public string GetSHA1HashString(string unhashed) {
		Debug.Log("Generating SHA1 hash value");

		// ASCII encoding turns each non-ASCII character into '?', so inputs that differ only in
		// such characters hash alike. The result is 40 lowercase hex characters, two for each byte
		// of the 20-byte digest.
		byte[] asciiData = ASCIIEncoding.ASCII.GetBytes(unhashed);
		
		SHA1 sha1 = SHA1.Create();
		byte[] hashedDataBytes = sha1.ComputeHash(asciiData);
		StringBuilder hashedDataString = new StringBuilder();
		for (int i = 0; i < hashedDataBytes.Length; i++) {
			hashedDataString.Append(hashedDataBytes[i].ToString("x2"));
		}
		
		return hashedDataString.ToString();
	}
	
	/// <summary>
	/// The epoch is converted to local time before subtracting, so a local value's offset cancels.
	/// The result is in seconds and may be fractional.
	/// </summary>
	public double ConvertToTimestamp(DateTime value)        
	{         
		//create Timespan by subtracting the value provided from the Unix Epoch        
		TimeSpan span = (value - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime());        
		//return the total seconds (which is a UNIX timestamp)        
		return span.TotalSeconds;
	}
	
	/// <summary>
	/// Unlike ConvertToTimestamp, this does not shift the epoch to local time, and the returned
	/// DateTime has Kind Unspecified.
	/// </summary>
	public DateTime ConvertToDateTime(double value){
		DateTime day = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		day = day.AddSeconds(value);
		return day;
	}
	
	public void showArrayLog(string title, ArrayList stringArray){
		StringBuilder stringBuilder = new StringBuilder();
		
		// The foreach casts every element to string, so the list must hold only strings.
		foreach( string dataString in stringArray )
		{
			stringBuilder.Append( string.Format("{0}, \n", dataString) );
		}
		
		Debug.Log(string.Format("{0} == {1}", title, stringBuilder.ToString()));
	}
	
		
	public string encrypted3Des(string _value)
	{		
		// Null or empty input is replaced by a fixed placeholder, so zero bytes are never
		// encrypted. decrypted3Des of the result therefore gives the placeholder, not an empty
		// string.
		if (_value == null || _value.Length == 0)
		{
			_value = "valueisnull";
		}
		
		// TripleDES accepts only a 16- or 24-byte key, so the UTF-8 length of the key constant
		// must be one of those. Padding is left at the provider default, PKCS7.
		byte[] baKey = Encoding.UTF8.GetBytes(JsonCommon.TRIPLE_DES_SECRET_KEY);
		byte[] baData = Encoding.UTF8.GetBytes(_value);
		
		TripleDES triple_des = new TripleDESCryptoServiceProvider();
		triple_des.Key = baKey;
		triple_des.Mode = CipherMode.ECB;
		
		ICryptoTransform encryptor = triple_des.CreateEncryptor();
		
		byte[] encData = encryptor.TransformFinalBlock(baData, 0, baData.Length);
		
		
		// Base64 can contain '+', '/' and '=', so it is URL-escaped to survive as a form field
		// value.
		string encrypted =  WWW.EscapeURL(Convert.ToBase64String(encData));
		
		Debug.Log("encrypted3Des : "+encrypted);
		return encrypted;		
	}
	
	public string decrypted3Des(string _value)
	{	
		if (_value == null || _value.Length == 0)
		{
			return string.Empty;
		}
		
		byte[] baKey = Encoding.UTF8.GetBytes(JsonCommon.TRIPLE_DES_SECRET_KEY);
		// Reverses encrypted3Des step by step: URL-unescape, Base64-decode, then decrypt with the
		// same key and ECB mode.
		byte[] convertedBase64 = System.Convert.FromBase64String(WWW.UnEscapeURL(_value));
		
		TripleDES triple_des = new TripleDESCryptoServiceProvider();
		triple_des.Key = baKey;
		triple_des.Mode = CipherMode.ECB;
		
		ICryptoTransform decryptor = triple_des.CreateDecryptor();
		
		byte[] decryptedData = decryptor.TransformFinalBlock(convertedBase64, 0, convertedBase64.Length);
		
		
		string decrypted = Encoding.UTF8.GetString(decryptedData);
		Debug.Log("decrypted3Des ttttttttttttttt : "+decrypted);
		return decrypted;
	}
}
