/*
 * Grows the panda one stage at a time. The stage is kept in PlayerPrefs under "SizePanda" and
 * mapped to a uniform scale of 0.6 + 0.1 per stage. IncreaseSize moves to room0 or wakes the
 * panda, shows the grow-up UI, saves the new stage and starts a scale animation. Update runs that
 * animation. Continue brings the room UI back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizePandaScript : MonoBehaviour {

    public float speed = 1f;
    public PandaAnimationScript pandaAnim;
    public GameObject uiRoom;
    public MoneyScript moneyScript;
    public GameObject uiGrowUp;
    public ParticleSystem particles;
    public Text nameAge;
    public SwitchRoomScript switchRoom;
    public PandaSleepScript pandaSleep;

    private float currSize = 0;
    private Vector3 sizeReference;
    private float animationTime;
    private Vector3 start, end;
    private bool activate;

    private void Awake() {
        // The saved stage is applied at once, with no animation.
        currSize = PlayerPrefs.GetFloat("SizePanda", 0);
        DefineSize();
    }

    private void Start() {
       
    }

    private void Update() {
        if (activate) {
            animationTime += Time.deltaTime * speed;
            transform.localScale = Vector3.Lerp(start, end, animationTime);

            // Stop if magnitude is < to 0.01f
            if(Vector3.Magnitude(transform.localScale - end) < 0.01f) {
                activate = false;
                transform.localScale = end;
                animationTime = 0;
            }
        }
    }

    public void IncreaseSize() {

        if (SwitchRoomScript.currRooms != SwitchRoomScript.rooms.room0 && !PandaSleepScript.sleep) {
            switchRoom.ChangeRoom(0);
        } else if (PandaSleepScript.sleep) {
            pandaSleep.WakeUp();
        }

        uiRoom.SetActive(false);
        uiGrowUp.SetActive(true);
        moneyScript.HiddenPos();
        particles.Play();

        // start is taken before currSize changes. DefineSize sets the new scale at once, and the
        // next Update lerps it back from start.
        start = sizeReference;
        currSize++;
        PlayerPrefs.SetFloat("SizePanda", currSize);
        DefineSize();
        end = sizeReference;
        activate = true;

        // The text index is 35 plus the stage, so stage 1 reads string 36.
        nameAge.text = LanguageScript.get_string(35 + (int)currSize); // middle age after baby
    }

    private void DefineSize() {
        // For example, stage 2 gives a scale of 0.8 on every axis.
        sizeReference = new Vector3(0.6f + (currSize * 0.1f),
                                    0.6f + (currSize * 0.1f),
                                    0.6f + (currSize * 0.1f));

        transform.localScale = sizeReference;
    }

    public void Continue() {
        uiRoom.SetActive(true);
        moneyScript.NormalPos();
        uiGrowUp.SetActive(false);
    }
}
