/*
 * Shows one currency value from GameSettingsScript and counts it up to its new amount. It listens
 * to the gold or diamond change events while enabled. RefreshValue reads the new amount, shows
 * drops at once, and plays a sound for gains. After a delay, Update lerps the shown number toward
 * the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshValueScript : MonoBehaviour {

    public string value;
    public bool gold;
    public bool diamond;

    private Text valueText;
    private GameSettingsScript settings;
    /// <summary>
    /// -1 means no value has been read yet.
    /// </summary>
    private int newValue = -1;

    private bool lerpValue;
    private int currValue;
    private int tmpValue;
    private float animationTime;
    public float speedSlider = 1f;
    private SoundsScript sounds;

    /// <summary>
    /// This makes the first RefreshValue run silently and start animating at once, without the 0.55
    /// s delay.
    /// </summary>
    private bool startGame = true;

    private void Awake() {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        valueText = GetComponent<Text>();
        sounds = SoundsScript.GetInstance();
    }

    private void Start() {
        RefreshValue();
        currValue = settings.GetValue(value);
    }

    private void Update() {
        // Pressing E adds 50 gold, but only on the display whose value key is "gold".
        if (Input.GetKeyDown(KeyCode.E) && value == "gold") {
            settings.MyGold += 50;
        }

        if (lerpValue) {
            animationTime += Time.deltaTime * speedSlider;
            // Mathf.Lerp clamps t, so the count ends on newValue after 1/speedSlider seconds. For
            // example, 100 to 200 at speedSlider 1 shows 150 after 0.5 s.
            tmpValue = (int)Mathf.Lerp(currValue, newValue, animationTime);
            valueText.text = tmpValue + "";

            if (tmpValue == newValue) {
                currValue = newValue;
                lerpValue = false;
            }
        }
    }

    // Active/refresh
    private void OnEnable() {
        if (diamond) GameSettingsScript.OnDiamondChange += RefreshValue;
        if (gold) GameSettingsScript.OnGoldChange += RefreshValue;
    }

    private void OnDisable() {
        if (diamond) GameSettingsScript.OnDiamondChange -= RefreshValue;
        if (gold) GameSettingsScript.OnGoldChange -= RefreshValue;
    }

    public void RefreshValue() {

        // An animation still running is first snapped to its old target, so the next lerp starts
        // from a settled value.
        if (newValue != -1) {
            currValue = newValue;
            valueText.text = currValue + "";
        }

        // Get value
        if (valueText) newValue = settings.GetValue(value);

        // A drop is shown at once with no animation. A rise plays a sound, except on the first
        // call, and is lerped.
        if (newValue < currValue && newValue != -1) {
            currValue = newValue;
            valueText.text = currValue + "";
        } else if(!startGame) sounds.PlaySound(78, 0.07f);

        animationTime = 0;

        if (!startGame) {
            Invoke("LateRefresh", 0.55f);
        } else {
            LateRefresh();
        }

        startGame = false;
    }

    private void LateRefresh() {
        lerpValue = true;
    }
}
