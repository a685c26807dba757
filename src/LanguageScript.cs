using System.Collections.Generic;

/// <summary>
/// The game's texts by id, in English.
/// </summary>
public class LanguageScript {
	static Dictionary<int, string> strings;

	public static string get_string(int id){
		if (strings == null) {
			strings = new Dictionary<int, string> {
				{1, "gold"}, {36, "Child"}, {37, "Teenager"}, {38, "Adult"}, {39, "Elder"},
				{52, "Level"}, {54, "Price"}, {55, "Nothing"}, {68, "Your panda misses you!"}, {107, "Classic"}
			};
			// Items are numbered in each category: hats 72-77, tops 78-84, pants 85-91,
			// shoes 92-98 and skins 99-106.
			for (int i = 72; i <= 77; i++) strings [i] = "Hat " + (i - 71);
			for (int i = 78; i <= 84; i++) strings [i] = "Top " + (i - 77);
			for (int i = 85; i <= 91; i++) strings [i] = "Pants " + (i - 84);
			for (int i = 92; i <= 98; i++) strings [i] = "Shoes " + (i - 91);
			for (int i = 99; i <= 106; i++) strings [i] = "Skin " + (i - 98);
		}
		return strings.ContainsKey (id) ? strings [id] : string.Empty;
	}
}
