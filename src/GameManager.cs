using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game speed and the sequence difficulty, and shows the run's diamonds, gold, life,
/// resurrection countdown and end panel.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public int difficultyLevel;
    public bool difficultyLevelHasToBeDefined = true;
    public int sequenceDifficultyLevel;
    public float gameSpeed;

    public Text diamondsText;
    public Text goldText;
    public Text decountText;
    public GameObject life;
    public GameObject endPanel;

    public event EventHandler<SpeedChangedEventArgs> SpeedChanged;

    private int numberGold;

    private GameManager()
    { }

    /// <summary>
    /// Every subscriber gets the new speed; only a kept speed becomes the game speed that
    /// GetGameSpeed returns.
    /// </summary>
    public void ChangeSpeed(float speed, bool keep)
    {
        if (keep)
            gameSpeed = speed;

        if (SpeedChanged != null)
            SpeedChanged(this, new SpeedChangedEventArgs(speed));
    }

    public float GetGameSpeed()
    {
        return gameSpeed;
    }

    public void NumberDiamondsChanged(int numberDiamonds)
    {
        diamondsText.text = numberDiamonds.ToString();
    }

    public void AddGold()
    {
        numberGold += 1;
        goldText.text = numberGold.ToString();
    }

    public void StopShowingLife()
    {
        life.SetActive(false);
    }

    public void StartDecount()
    {
        StartCoroutine(Decount());
    }

    /// <summary>
    /// Shows 3, 2, 1 a second each, then hands back to the player.
    /// </summary>
    IEnumerator Decount()
    {
        decountText.gameObject.SetActive(true);

        for (int i = 3; i > 0; i--)
        {
            decountText.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }

        decountText.gameObject.SetActive(false);
        PlayerManager.GetInstance().EndPlayerResurrection();
    }

    /// <summary>
    /// The gold picked up during the run is added to the player's gold.
    /// </summary>
    public void EndGame()
    {
        endPanel.SetActive(true);
        GameObject.Find("GameSettings").GetComponent<GameSettingsScript>().MyGold += numberGold;
    }

    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        return instance;
    }
}
