/*
 * Wraps a native library named SteamUtility for Steam stats, achievements and language lookup,
 * exposing its functions through P/Invoke declarations. Because most native entry points take byte
 * arrays, the public string overloads first convert ids with GetBytes into null-terminated UTF-8.
 * Text comes back through StringBuilder buffers given a fixed capacity before the call. Callback
 * setters store the delegate in a static field and also register it with the native side.
 */
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

public class SteamUtil
{
	//コールバック
	public delegate void callback();
	/// <summary>
	/// Holds the registered delegate so it stays reachable after being passed to native code;
	/// otherwise the garbage collector could reclaim it while native code can still call it.
	/// </summary>
	static callback _receivedCallback;
	
	/// <summary>
	/// Signature the native side uses for the stats-stored notification, passing two ints.
	/// </summary>
	public delegate void StoredCallback(int cur,int max);
	/// <summary>
	/// Kept reachable for the same reason as _receivedCallback.
	/// </summary>
	static StoredCallback _storedCallback;
	//DLL関数
	[DllImport(
		"SteamUtility",
		EntryPoint="SteamInit")]
	public static extern bool
	SteamInit(int appId);
	
	[DllImport(
		"SteamUtility",
		EntryPoint="SteamShutDown")]
	public static extern bool
		SteamShutDown();

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamGetAchievement")]
	private static extern bool
	SteamGetAchievement(byte[] id);
	
	[DllImport(
		"SteamUtility",
		EntryPoint="SteamGetAchievementByIndex")]
	public static extern bool
		SteamGetAchievementByIndex(int id);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamSetCallbackStatsReceived",
		CallingConvention = CallingConvention.StdCall)]//Unity5以下はこれないと怒られる
	private static extern void
	SteamSetCallbackStatsReceived(callback cb);

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamSetCallbackStatsStored",
		CallingConvention = CallingConvention.StdCall)]
	private static extern void
		SteamSetCallbackStatsStored(StoredCallback cb);
	
	
	
	
	[DllImport(
		"SteamUtility",
		EntryPoint="SteamSetStatsStoredString")]
	public static extern void
		SteamSetStatsStoredString(StringBuilder rntStr);

	///////////////////////////////////////////////////////////////////////////
	
	[DllImport(
		"SteamUtility",
		EntryPoint="SteamUnlockAchievement")]
	public static extern 	bool SteamUnlockAchievement(byte[] id);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamGetFloat")]
	public static extern bool
	SteamGetFloat(
		byte[] id,
		ref float ret_value);

	[DllImport(
		"SteamUtility",
		EntryPoint = "SteamGetInt")]
	public static extern bool
	SteamGetInt(
		byte[] id,
		ref int ret_value);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamSetFloat")]
	public static extern bool
	SteamSetFloat(
		byte[] id,
		float in_value);

	[DllImport(
		"SteamUtility",EntryPoint = "SteamSetInt")]
	public static extern bool
	SteamSetInt(
		byte[] id,
		int in_value);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamStoreStats")]
	public static extern bool
		SteamStoreStats();

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamRequestCurrentStats")]
	public static extern bool
		SteamRequestCurrentStats();

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamUpdate")]
	public static extern void
		SteamUpdate();

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamUpdateAvgRateStat")]
	public static extern bool
	SteamUpdateAvgRateStat(
		byte[] id,
		float flCountThisSession,
		double dSessionLength);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamGetNumAchievements")]
	public static extern int
		SteamGetNumAchievements();

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamGetAchievementNameByIndex")]
	public static extern int
	SteamGetAchievementNameByIndex(
		int id,
		StringBuilder rntStr);

	/// <summary>
	/// Native code fills rntStr; key is a null-terminated UTF-8 attribute name, as with
	/// GetAchievementDisplayAttribute.
	/// </summary>
	[DllImport(
		"SteamUtility",
		EntryPoint="GetAchievementDisplayAttributeByIndex")]
	private static extern void
	GetAchievementDisplayAttributeByIndex(
		StringBuilder rntStr,
		int id,
		byte[] key);

	/// <summary>
	/// Used by GetAchievementDisplayName and GetAchievementDisplayDesc; a false return makes them
	/// log a warning and return an empty string.
	/// </summary>
	[DllImport(
		"SteamUtility",
		EntryPoint="GetAchievementDisplayAttribute")]
	private static extern bool
	GetAchievementDisplayAttribute(
		StringBuilder rntStr,
		byte[] name,
		byte[] key);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamGetCurrentGameLanguage")]
	private static extern bool
		SteamGetCurrentGameLanguage(
		StringBuilder rntStr);

	///////////////////////////////////////////////////////////////////////////

	[DllImport(
		"SteamUtility",
		EntryPoint="SteamResetAllStats")]
	public static extern void
	SteamResetAllStats(
		bool bAchievementsToo);




	///////////////////////////////////////////////////////////////////////////

	
	
	
	
	
	
	
	

	public static bool SteamGetAchievement(string achievementId)
	{	return SteamGetAchievement(GetBytes(achievementId));	}

	/// <summary>
	/// This and the following string overloads convert the id with GetBytes and forward it to the
	/// byte-array import of the same name, returning its result unchanged.
	/// </summary>
	public static bool SteamUnlockAchievement(string achievementId)
	{	return SteamUnlockAchievement(GetBytes(achievementId));	}

	public static bool SteamGetFloat(string id,ref float ret_value)
	{	return SteamGetFloat(GetBytes(id),ref ret_value);	}

	public static bool SteamGetInt(string id,ref int ret_value)
	{	return SteamGetInt(GetBytes(id),ref ret_value);	}

	public static bool SteamSetFloat(string id,float in_value)
	{	return SteamSetFloat(GetBytes(id),in_value);	}

	public static bool SteamSetInt(string id,int in_value)
	{	return SteamSetInt(GetBytes(id),in_value);	}

	public static bool SteamUpdateAvgRateStat(string id,float flCountThisSession,double dSessionLength)
	{	return SteamUpdateAvgRateStat(GetBytes(id),flCountThisSession,dSessionLength);	}
	
	public static string GetAchievementDisplayName(string id)
	{
		StringBuilder rntStr = new StringBuilder();
		// A StringBuilder is marshalled as a writable buffer sized by its capacity, so this sets
		// how much text native code can write; descriptions get 512.
		rntStr.Capacity = 256;

		// The attribute key goes through GetBytes as well, so native code receives "name" followed
		// by a zero byte.
		if(GetAchievementDisplayAttribute(rntStr,GetBytes(id),GetBytes("name")))
			return rntStr.ToString();

		Debug.LogWarning("GetAchievementDisplayName failed:" + id);

		// An empty string marks failure, so callers cannot tell a failed lookup from a genuinely
		// empty name except through the log.
		return string.Empty;
	}

	public static string GetAchievementDisplayDesc(string id)
	{
		StringBuilder rntStr = new StringBuilder();
		rntStr.Capacity = 512;
		
		if(GetAchievementDisplayAttribute(rntStr,GetBytes(id),GetBytes("desc")))
			return rntStr.ToString();

		Debug.LogWarning("GetAchievementDisplayDesc failed:" + id);

		return string.Empty;
	}

	public static string SteamGetCurrentGameLanguage()
	{
		StringBuilder rntStr = new StringBuilder();
		// Same buffer size as the display name.
		rntStr.Capacity = 256;
		
		if(SteamGetCurrentGameLanguage(rntStr))
			return rntStr.ToString();

		Debug.LogWarning("SteamGetCurrentGameLanguage failed.");

		// Failure is reported the same way as the display lookups: a warning and an empty string.
		return string.Empty;
	}

	//---------------------------------------------------------

	public static byte[] GetBytes(string str)
	{
		Encoding enc = Encoding.GetEncoding("utf-8");
		// Appending the terminator lets native code read the id as a C string. For example, "ab"
		// becomes the three bytes 0x61 0x62 0x00, and "é" becomes 0xC3 0xA9 0x00. A null str
		// concatenates as empty, giving a single zero byte.
		return enc.GetBytes(str + "\0");
	}

	///////////////////////////////////////////////////////////


	public static void SetCallbackStatsReceived(callback cb)
	{	
		// The static field is set before registration so the delegate is already rooted when
		// native code receives it.
		_receivedCallback = cb;
		SteamSetCallbackStatsReceived(cb);	
	}

	public static void SetCallbackStatsStored(StoredCallback cb)
	{
		_storedCallback = cb;
		// Registered only after the static field holds the delegate, as in
		// SetCallbackStatsReceived.
		SteamSetCallbackStatsStored(cb);	
	}
}
