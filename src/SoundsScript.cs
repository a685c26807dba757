/*
 * A lazy singleton found on the "Musique" object. It plays one-shot clips at the camera's position
 * and starts or stops looping AudioSources by index. The PlayerPrefs key "soundEffect" set to 0
 * mutes all new sounds.
 */
using UnityEngine;

public class SoundsScript : MonoBehaviour {

    private static SoundsScript instance;

    public AudioClip[] hitSound;
    public AudioSource[] longSound;

    private Transform cameraTransform;

    public static SoundsScript GetInstance() {
        if (instance == null) {
            instance = GameObject.Find("Musique").GetComponent<SoundsScript>();
        }

        return instance;
    }

    private void Awake() {
        cameraTransform = Camera.main.transform;
    }

    private void Start() {

    }

    public void PlaySound(int pos, float volume) {
        // An index at or past the array length is ignored.
        if (pos >= hitSound.Length) return;
        // The default of 1 keeps sound on when the key has never been saved.
        if (PlayerPrefs.GetInt("soundEffect", 1) == 0) return;
        AudioSource.PlayClipAtPoint(hitSound[pos], cameraTransform.position, volume);
    }

    public void PLayButton(int pos) {
        if (pos >= hitSound.Length) return;
        if (PlayerPrefs.GetInt("soundEffect", 1) == 0) return;
        AudioSource.PlayClipAtPoint(hitSound[pos], cameraTransform.position, 0.5f);
    }

    public void PlayLong(int pos) {
        if (pos >= longSound.Length) return;
        if (PlayerPrefs.GetInt("soundEffect", 1) == 0) return;
        // Callers like ShowerScript call this every frame, so the isPlaying check stops the loop
        // from restarting.
        if(!longSound[pos].isPlaying)longSound[pos].Play();
    }

    public void StopLong(int pos) {
        if (pos >= longSound.Length) return;
        // Stopping ignores the mute setting, so looping sounds can always be stopped.
        longSound[pos].Stop();
    }

    public void StopAllLong() {
        foreach(AudioSource tmpSound in longSound) {
            tmpSound.Stop();
        }
    }
}
