using UnityEngine;

/// <summary>
/// Shows one room at a time: living room, kitchen, bathroom, bedroom.
/// </summary>
public class SwitchRoomScript : MonoBehaviour {
	public static bool panelOpen = false;
	public static rooms currRooms = rooms.room0;

	public GameObject[] allRooms;

	public enum rooms {
		room0,
		room1,
		room2,
		room3
	}

	public void ChangeRoom(int room){
		for (int i = 0; i < allRooms.Length; i++) {
			allRooms [i].SetActive (i == room);
		}
		currRooms = (rooms)room;
	}
}
