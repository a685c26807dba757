/*
 * The countdown starts in CountDown, ticks in Update while countingDown is set, and stops either
 * at zero, which ends the game, or through Revive, which hands the player back to PlayerManager.
 * Both paths clear the flag and hide the panel, so whichever comes first stops the other.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers one revival: the panel counts down, its Revive button revives the raft, and at zero the
/// game ends.
/// </summary>
public class RaftRevivalManager : MonoBehaviour
{
    private static RaftRevivalManager instance;

    public GameObject revivalPanel;
    public Text countDownText;
    public float countDownTime = 5f;

    private float timeRemaining;
    private bool countingDown;

    private RaftRevivalManager()
    { }

    public void CountDown()
    {
        revivalPanel.SetActive(true);
        timeRemaining = countDownTime;
        countingDown = true;
        // Adding 0.999 and flooring shows the whole seconds left rounded up: 4.2 reads 5, 0.5
        // reads 1 and 0 reads 0.
        countDownText.text = Mathf.FloorToInt(timeRemaining + 0.999f).ToString();
    }

    private void Update()
    {
        if (!countingDown)
            return;

        timeRemaining -= Time.deltaTime;
        countDownText.text = Mathf.FloorToInt(timeRemaining + 0.999f).ToString();

        if (timeRemaining <= 0)
        {
            countingDown = false;
            revivalPanel.SetActive(false);
            GameManager.GetInstance().EndGame();
        }
    }

    public void Revive()
    {
        countingDown = false;
        revivalPanel.SetActive(false);
        PlayerManager.GetInstance().RevivePlayer();
    }

    public static RaftRevivalManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("RaftRevivalManager").GetComponent<RaftRevivalManager>();
        }

        return instance;
    }
}
