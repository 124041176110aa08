/*
 * Holds string keys for locally saved settings under Define.LocalSaveData. They are key names
 * only; nothing here reads or writes storage.
 */
using UnityEngine;

//=========================================
// 사용되는 정의 모음
//=========================================
public class Define {
	public class LocalSaveData
	{
		public static readonly string IS_FIRST_LOGIN 	= "isFirstLogin";
		public static readonly string IS_SOUND 			= "isSound";
		public static readonly string IS_EFFECT 	    = "isEffect";
		public static readonly string PRIVATE_DATA 		= "savePrivateData";
		public static readonly string CUR_CHARACTER 	= "curCharacter";
	    public static readonly string CUR_WEAPON = "curWeapon";
	}
}
