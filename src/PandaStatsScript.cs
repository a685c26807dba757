using UnityEngine;

/// <summary>
/// The panda's mood, cleanliness and rest, each kept between 0 and 10000 and saved.
/// </summary>
public class PandaStatsScript : MonoBehaviour {

	public float myMood {
		get { return PlayerPrefs.GetFloat ("myMood", 5000); }
		set { PlayerPrefs.SetFloat ("myMood", Mathf.Clamp (value, 0, 10000)); }
	}

	public float myClean {
		get { return PlayerPrefs.GetFloat ("myClean", 5000); }
		set { PlayerPrefs.SetFloat ("myClean", Mathf.Clamp (value, 0, 10000)); }
	}

	public float mySleep {
		get { return PlayerPrefs.GetFloat ("mySleep", 5000); }
		set { PlayerPrefs.SetFloat ("mySleep", Mathf.Clamp (value, 0, 10000)); }
	}
}
