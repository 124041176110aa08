// Stand-in for the Umeng analytics SDK (namespace Umeng): nothing is sent anywhere; every call prints one line.
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static string AppKey { get; private set; }
		public static string ChannelId { get; private set; }

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			Debug.Log("[Umeng] start appKey=" + appKey + " channel=" + channelId);
		}

		/// <summary>
		/// Only printed: with false, calls here still log, unlike the Umeng SDK, which then stops
		/// its logging.
		/// </summary>
		public static void SetLogEnabled(bool value) { Debug.Log("[Umeng] log enabled=" + value); }
		public static void onResume(string appKey, string channelId) { Debug.Log("[Umeng] resume appKey=" + appKey + " channel=" + channelId); }
		public static void onPause() { Debug.Log("[Umeng] pause"); }
		public static void onKillProcess() { Debug.Log("[Umeng] kill process"); }
	}

	public class GA
	{
		public enum PaySource { AppStore = 1 }

		public static void Pay(double cash, PaySource source, string item, int amount, double price)
		{
			Debug.Log("[Umeng] pay cash=" + cash + " source=" + source + " item=" + item + " amount=" + amount + " price=" + price);
		}
	}
}
