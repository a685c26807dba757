using UnityEngine;

/// <summary>
/// Shows the clothes on the panda: one item or none (-1) per category. The shop browses them here.
/// </summary>
public class PandaClothScript : MonoBehaviour {
	public MarketScript market;
	public GameObject[] heads, torses, pants, shoes, skins;

	public stuff currStuff;
	public int posItem = -1;

	public enum stuff {
		head,
		torse,
		pants,
		shoes,
		skins
	}

	/// <summary>
	/// The saved items are worn at start; the shop saves an owned item under its category's name.
	/// </summary>
	void Awake(){
		for (int i = 0; i < 5; i++) {
			Wear ((stuff)i, PlayerPrefs.GetInt (string.Empty + (stuff)i, -1));
		}
		posItem = PlayerPrefs.GetInt (string.Empty + currStuff, -1);
	}

	GameObject[] Items(stuff category){
		if (category == stuff.head) return heads;
		if (category == stuff.torse) return torses;
		if (category == stuff.pants) return pants;
		if (category == stuff.shoes) return shoes;
		return skins;
	}

	void Wear(stuff category, int pos){
		GameObject[] items = Items (category);
		for (int i = 0; i < items.Length; i++) {
			items [i].SetActive (i == pos);
		}
	}

	public void ChooseCategory(int category){
		currStuff = (stuff)category;
		posItem = PlayerPrefs.GetInt (string.Empty + currStuff, -1);
		ShowItem ();
	}

	public void NextItem(){
		posItem = posItem + 1 < Items (currStuff).Length ? posItem + 1 : -1;
		ShowItem ();
	}

	public void PreviousItem(){
		posItem = posItem > -1 ? posItem - 1 : Items (currStuff).Length - 1;
		ShowItem ();
	}

	void ShowItem(){
		Wear (currStuff, posItem);
		market.ChangePos ();
	}
}
