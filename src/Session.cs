/*
 * Keeps game values in a static Hashtable for the life of the app domain, with typed wrappers
 * around it. Integers are stored with a fixed offset added and read back with it removed, so only
 * GetInt returns the real integer.
 */
using System.Collections;
using UnityEngine;

public static class Session {

	private static Hashtable d = new Hashtable();

	//ハッシュテーブルにゲームデータを保存
	private static void Set<T> (string key, T value) {
	   if(d.ContainsKey(key)){
		    d[key] = null;
		    d[key] = value;
	   }else {
		    d.Add(key, value);
	   }
	}

	//ハッシュテーブルからゲームデータを取得
	private static T Get<T> (string key)
	{
		 if(d.ContainsKey(key)){
			 // The cast unboxes, so reading a key as a different type than it was stored as, such
			 // as GetInt on a float, throws InvalidCastException.
			 return (T)d[key];
		 }else {
			 return default(T);
		 }
	}

	public static void ShowTable()
	{
		var log = "ShowTable Session\n";
		foreach(string key in d.Keys)
			log += "\n" + key + " -> " + d[key];

		Debug.Log(log);
	}

	public static void SetInt(string key, int value) {
		// Stores the value plus the offset: SetInt("k", 5) keeps 912915762. Overflow wraps in the
		// default unchecked context, and GetInt's subtraction undoes the wrap.
		Set<int>(key, value + 912915757);
	}

	public static int GetInt(string key) {
		// Checks ContainsKey first because Get would return 0 for a missing key, and subtracting
		// the offset would then give a large negative number.
		return d.ContainsKey(key) ? Get<int>(key) - 912915757 : 0;
	}

	public static int GetInt(string key, int value) {
		// Seeds the key only when it is absent, so an existing entry wins over the default.
		if(!d.ContainsKey(key)) SetInt(key, value);
		return GetInt(key);
	}

	public static void SetFloat(string key, float value) {
		Set<float>(key, value);
	}

	public static float GetFloat(string key) {
		return Get<float>(key);
	}

	public static float GetFloat(string key, float value) {
		if(!d.ContainsKey(key)) SetFloat(key, value);
		return GetFloat(key);
	}

	public static void SetString(string key, string value) {
		Set<string>(key, value);
	}

	public static string GetString(string key) {
		return Get<string>(key);
	}

	public static string GetString(string key, string value) {
		if(!d.ContainsKey(key)) SetString(key, value);
		return GetString(key);
	}

	public static void SetBoolean(string key, bool value) {
		Set<bool>(key, value);
	}

	public static bool GetBoolean(string key) {
		return Get<bool>(key);
	}

	public static bool GetBoolean(string key, bool value) {
		if(!d.ContainsKey(key)) SetBoolean(key, value);
		return GetBoolean(key);
	}

	public static void AllDelete() {
		d.Clear();
	}

	public static void Delete(string key) {
		d.Remove(key);
	}
}
