// Stand-ins for two outside plug-ins: the anti-cheat preferences (CodeStage), kept plainly in
// PlayerPrefs, and the device's notifications (Prime31), printed as they are scheduled and cancelled.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
	}
}

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string title, subtitle, tickerText, smallIcon, largeIcon;

		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
		{
			this.secondsFromNow = secondsFromNow;
			this.title = title;
			this.subtitle = subtitle;
			this.tickerText = tickerText;
		}
	}

	/// <summary>The device's notifications: each one scheduled gets a new id, kept with the device's
	/// other state in the preferences file.</summary>
	public static class EtceteraAndroid
	{
		const string LastId = "device.lastNotificationId";

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			int id = PlayerPrefs.GetInt(LastId, 0) + 1;
			PlayerPrefs.SetInt(LastId, id);
			Engine.Print($"notification {id} scheduled in {config.secondsFromNow} s: {config.title}: {config.subtitle}");
			return id;
		}

		public static void cancelNotification(int notificationId) => Engine.Print($"notification {notificationId} cancelled");
	}
}
