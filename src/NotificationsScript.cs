/*
 * Keeps one persistent instance that, on start, replaces the scheduled Android local notifications
 * with five new ones carrying the same localized text. The previous IDs are read from PlayerPrefs
 * and cancelled. Each new ID returned by EtceteraAndroid is then stored under the same key, so the
 * next launch can cancel it. Setting the notif preference to 0 skips all of this.
 */
using UnityEngine;
using Prime31;
using CodeStage.AntiCheat.ObscuredTypes;

public class NotificationsScript : MonoBehaviour
{
	private int notifications_time;
	private int time_between_launch;
	private int notificationID_day0;
	private int notificationID_day1;
	private int notificationID_day3;
	private int notificationID_day7;
	private int notificationID_day21;
	private string language;

	private static bool exist = false;

	void Awake ()
	{
		// The static flag outlives scene loads, so a second copy destroys itself in Awake before
		// its Start can run, and the first copy stays.
		if (!exist) 
		{
			exist = true;
			DontDestroyOnLoad(this.gameObject);
		} else {
			DestroyImmediate (this.gameObject);
		}

		
	}

	void Start(){
		if (PlayerPrefs.GetInt ("notif", 1) == 0) {
			return;
		}

		// A key that was never written reads as -1.
		notificationID_day0 = PlayerPrefs.GetInt ("notificationID_day0", -1);
		notificationID_day1 = PlayerPrefs.GetInt ("notificationID_day1", -1);
		notificationID_day3 = PlayerPrefs.GetInt ("notificationID_day3", -1);
		notificationID_day7 = PlayerPrefs.GetInt ("notificationID_day7", -1);
		notificationID_day21 = PlayerPrefs.GetInt ("notificationID_day21", -1);

		string content = LanguageScript.get_string (68);

		// Cancelling uses the IDs just loaded, so it must come after those reads and before the
		// new schedules overwrite the fields.
		CancelAllNotifications ();

		// The first argument, 21600, is a quarter of the 86400 used for day1. The later configs
		// use 3, 7 and 21 times 86400, matching their field names.
		AndroidNotificationConfiguration config0 = new AndroidNotificationConfiguration (21600, "Daily Panda", content,content) {
			smallIcon = "small_icon",
			largeIcon = "large_icon"
		};
		notificationID_day0 = EtceteraAndroid.scheduleNotification (config0);
		PlayerPrefs.SetInt("notificationID_day0",notificationID_day0);

		AndroidNotificationConfiguration config1 = new AndroidNotificationConfiguration (86400, "Daily Panda", content,content) {
			smallIcon = "small_icon",
			largeIcon = "large_icon"
		};
		notificationID_day1 = EtceteraAndroid.scheduleNotification (config1);
		PlayerPrefs.SetInt("notificationID_day1",notificationID_day1);

		AndroidNotificationConfiguration config3 = new AndroidNotificationConfiguration (3*86400, "Daily Panda", content,content) {
			smallIcon = "small_icon",
			largeIcon = "large_icon"
		};
		notificationID_day3 = EtceteraAndroid.scheduleNotification (config3);
		PlayerPrefs.SetInt("notificationID_day3",notificationID_day3);

		AndroidNotificationConfiguration config7 = new AndroidNotificationConfiguration (7*86400, "Daily Panda", content,content) {
			smallIcon = "small_icon",
			largeIcon = "large_icon"
		};
		notificationID_day7 = EtceteraAndroid.scheduleNotification (config7);
		PlayerPrefs.SetInt("notificationID_day7",notificationID_day7);

		AndroidNotificationConfiguration config21 = new AndroidNotificationConfiguration (21*86400, "Daily Panda", content,content) {
			smallIcon = "small_icon",
			largeIcon = "large_icon"
		};
		notificationID_day21 = EtceteraAndroid.scheduleNotification (config21);
		PlayerPrefs.SetInt("notificationID_day21",notificationID_day21);

	}

	public void CancelAllNotifications(){

		// The whole batch is skipped when the stored day1 ID is -1, the value Start reads when
		// none was saved.
		if (notificationID_day1 != -1) {
			EtceteraAndroid.cancelNotification (notificationID_day0);
			EtceteraAndroid.cancelNotification (notificationID_day1);
			EtceteraAndroid.cancelNotification (notificationID_day3);
			EtceteraAndroid.cancelNotification (notificationID_day7);
			EtceteraAndroid.cancelNotification (notificationID_day21);
		}

	}
}
