/*
 * Wraps Unity's PlayerPrefs with two storage schemes. Single strings go through GlobalFunction's
 * 3DES helpers, so both the stored key and the stored value are encrypted, and GetString supplies
 * and persists defaults for the current character and the current weapon. Arrays and Vector3
 * values are flattened into one delimited string and stored under the plain, unencrypted key.
 * Numbers and bools use "|", and strings use a newline or a char the caller chooses. Getters
 * return an empty array when the key is absent, and the overloads taking defaultValue and
 * defaultSize build a filled array instead.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX
{
	public static void SetString(string key, string value)
	{
		// Save flushes the pair to disk immediately. The array setters below only call SetString
		// and never Save.
		PlayerPrefs.SetString(GlobalFunction.Instance.encrypted3Des(key), GlobalFunction.Instance.encrypted3Des(value));
		PlayerPrefs.Save();
	}

	public static string GetString(string key)
	{
		// The lookup must encrypt the key exactly as SetString did, otherwise the stored entry is
		// never found.
		string storedKey = GlobalFunction.Instance.encrypted3Des(key);
		if (PlayerPrefs.HasKey(storedKey)) {
			return GlobalFunction.Instance.decrypted3Des(PlayerPrefs.GetString(storedKey));
		}
		// On a missing key, the current character and the current weapon get a default item code
		// that is both stored and returned, so the next call finds it. Any other key yields an
		// empty string and writes nothing.
		if (key == Define.LocalSaveData.CUR_CHARACTER) {
			SetString(Define.LocalSaveData.CUR_CHARACTER, JsonCommon.Item.itemCodeA0001);
			return JsonCommon.Item.itemCodeA0001;
		}
		if (key == Define.LocalSaveData.CUR_WEAPON) {
			SetString(Define.LocalSaveData.CUR_WEAPON, JsonCommon.Item.itemCodeC0001);
			return JsonCommon.Item.itemCodeC0001;
		}
		return string.Empty;
	}

	public static void DeleteKey(string key)
	{
		string storedKey = GlobalFunction.Instance.encrypted3Des(key);
		if (PlayerPrefs.HasKey(storedKey)) {
			PlayerPrefs.DeleteKey(storedKey);
			PlayerPrefs.Save();
		}
	}

	public static bool SetVector3(string key, Vector3 vector)
	{
		// Stored as a three-element float array, e.g. (1, 2.5, 0) becomes "1|2.5|0".
		return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
	}

	public static Vector3 GetVector3(string key)
	{
		float[] values = GetFloatArray(key);
		// A missing key gives an empty array, so the vector falls back to Vector3.zero. Elements
		// beyond the third are ignored.
		if (values.Length < 3)
			return Vector3.zero;
		return new Vector3(values[0], values[1], values[2]);
	}

	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		// An empty array is rejected and nothing is written, so a value stored here always has at
		// least one element.
		if (boolArray.Length == 0)
			return false;

		StringBuilder sb = new StringBuilder();
		// A separator goes after every element but the last, e.g. {true, false} becomes
		// "True|False", which Convert.ToBoolean reads back.
		for (int i = 0; i < boolArray.Length - 1; i++) {
			sb.Append(boolArray[i]).Append("|");
		}
		sb.Append(boolArray[boolArray.Length - 1]);

		try {
			PlayerPrefs.SetString(key, sb.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}

	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key)) {
			// Splits on the '|' char. A part that is not "True" or "False" makes Convert.ToBoolean
			// throw.
			string[] parts = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] result = new bool[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				result[i] = Convert.ToBoolean(parts[i]);
			}
			return result;
		}
		return new bool[0];
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		// An existing key wins even if its length differs from defaultSize. Only a missing key
		// produces defaultSize copies of defaultValue.
		if (PlayerPrefs.HasKey(key))
			return GetBoolArray(key);

		bool[] result = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			result[i] = defaultValue;
		}
		return result;
	}

	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
			return false;

		StringBuilder sb = new StringBuilder();
		// E.g. {3, 5, 7} is stored as "3|5|7".
		for (int i = 0; i < intArray.Length - 1; i++) {
			sb.Append(intArray[i]).Append("|");
		}
		sb.Append(intArray[intArray.Length - 1]);

		try {
			PlayerPrefs.SetString(key, sb.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key)) {
			string[] parts = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] result = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				// Any non-numeric part makes Convert.ToInt32 throw a FormatException.
				result[i] = Convert.ToInt32(parts[i]);
			}
			return result;
		}
		return new int[0];
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return GetIntArray(key);

		int[] result = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			result[i] = defaultValue;
		}
		return result;
	}

	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
			return false;

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++) {
			sb.Append(floatArray[i]).Append("|");
		}
		sb.Append(floatArray[floatArray.Length - 1]);

		try {
			PlayerPrefs.SetString(key, sb.ToString());
		} catch (Exception) {
			return false;
		}
		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key)) {
			string[] parts = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] result = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				result[i] = Convert.ToSingle(parts[i]);
			}
			return result;
		}
		return new float[0];
	}

	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return GetFloatArray(key);

		float[] result = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			result[i] = defaultValue;
		}
		return result;
	}

	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
			return false;

		try {
			// An element that itself contains the separator comes back as extra elements when
			// read, so the element count can grow.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		} catch (Exception) {
			return false;
		}
		return true;
	}

	public static bool SetStringArray(string key, params string[] stringArray)
	{
		// Newline is the default separator, and the matching GetStringArray overloads split on the
		// same char.
		if (!SetStringArray(key, "\n"[0], stringArray))
			return false;
		return true;
	}

	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split(separator);
		return new string[0];
	}

	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split("\n"[0]);
		return new string[0];
	}

	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split(separator);

		// This default fill runs only when the key is absent.
		string[] result = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			result[i] = defaultValue;
		}
		return result;
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}
}
