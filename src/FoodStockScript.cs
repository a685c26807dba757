/*
 * Nine food counts, each read from and written straight to PlayerPrefs under its own key, so the
 * component caches nothing and every instance sees the same stock.
 */
using UnityEngine;

/// <summary>
/// How many of each food the player has, saved; a new save starts with three of each.
/// </summary>
public class FoodStockScript : MonoBehaviour {
	/// <summary>
	/// Each getter returns this only while its key has never been set, so a fresh save reads 3 of
	/// every food until a setter stores a value.
	/// </summary>
	const int startStock = 3;

	/// <summary>
	/// Reading and then assigning, as in MyCandy -= 1, does one GetInt and one SetInt, so from a
	/// fresh save that stores 2 under the candy key.
	/// </summary>
	public int MyCandy { get { return PlayerPrefs.GetInt ("candy", startStock); } set { PlayerPrefs.SetInt ("candy", value); } }
	public int MyDragonFruit { get { return PlayerPrefs.GetInt ("dragonFruit", startStock); } set { PlayerPrefs.SetInt ("dragonFruit", value); } }
	public int MyCarrot { get { return PlayerPrefs.GetInt ("carrot", startStock); } set { PlayerPrefs.SetInt ("carrot", value); } }
	public int MyLollipop { get { return PlayerPrefs.GetInt ("lollipop", startStock); } set { PlayerPrefs.SetInt ("lollipop", value); } }
	public int MyBanana { get { return PlayerPrefs.GetInt ("banana", startStock); } set { PlayerPrefs.SetInt ("banana", value); } }
	public int MyRice { get { return PlayerPrefs.GetInt ("rice", startStock); } set { PlayerPrefs.SetInt ("rice", value); } }
	public int MyBambouCake { get { return PlayerPrefs.GetInt ("bambouCake", startStock); } set { PlayerPrefs.SetInt ("bambouCake", value); } }
	public int MyFruitDish { get { return PlayerPrefs.GetInt ("fruitDish", startStock); } set { PlayerPrefs.SetInt ("fruitDish", value); } }
	public int MyIceCream { get { return PlayerPrefs.GetInt ("iceCream", startStock); } set { PlayerPrefs.SetInt ("iceCream", value); } }
}
