using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's gold and gems, kept with ObscuredPrefs. Setting one raises its change event so the
/// counters refresh.
/// </summary>
public class GameSettingsScript : MonoBehaviour {
	public delegate void ValueChange();
	public static event ValueChange OnGoldChange;
	public static event ValueChange OnDiamondChange;

	public static string rateLink = "market://details?id=com.example.panda";

	public int MyGold {
		get { return ObscuredPrefs.GetInt ("gold", 0); }
		set {
			ObscuredPrefs.SetInt ("gold", value);
			if (OnGoldChange != null)
				OnGoldChange ();
		}
	}

	public int MyDiamond {
		get { return ObscuredPrefs.GetInt ("diamond", 0); }
		set {
			ObscuredPrefs.SetInt ("diamond", value);
			if (OnDiamondChange != null)
				OnDiamondChange ();
		}
	}

	/// <summary>
	/// "gold" or "diamond"; any other name reads 0.
	/// </summary>
	public int GetValue(string value){
		if (value == "gold")
			return MyGold;
		if (value == "diamond")
			return MyDiamond;
		return 0;
	}
}
