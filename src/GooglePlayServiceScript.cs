/*
 * Maps each of the four level achievements to its id in GPSPanda and reports it through Unity's
 * Social API at full progress, logging whether the report succeeded.
 */
using UnityEngine;

public class GooglePlayServiceScript : MonoBehaviour {

	public enum achievements {
		level_10,
		level_20,
		level_30,
		level_40
	}

	/// <summary>
	/// Reports the achievement as complete.
	/// </summary>
	public static void valid_achievement(achievements achievement){
		// level_10 is the starting id, so any value that matches none of the three branches below
		// reports it.
		string id = GPSPanda.achievement_level_10;
		if (achievement == achievements.level_20)
			id = GPSPanda.achievement_level_20;
		else if (achievement == achievements.level_30)
			id = GPSPanda.achievement_level_30;
		else if (achievement == achievements.level_40)
			id = GPSPanda.achievement_level_40;

		Social.ReportProgress (id, 100.0f, (bool success) => {
			Debug.Log ("achievement " + id + ": " + success);
		});
	}
}
