using UnityEngine;

/// <summary>
/// Enabled on a crash: throws the monkey off the raft. Once the throw has been seen, a first death
/// opens the revival countdown and a later one ends the game.
/// </summary>
public class AfterDeathBehavior : MonoBehaviour
{
    public Vector3 throwVelocity = new Vector3(0f, 5f, 3f);
    public float timeBeforeNextScreen = 1.5f;

    private PlayerManager playerManager;
    private Transform monkey;
    private Vector3 monkeyVelocity;
    private float timeSinceDeath;
    private bool nextScreenShown;

    private void Awake()
    {
        playerManager = PlayerManager.GetInstance();
    }

    private void OnEnable()
    {
        monkey = playerManager.monkey.transform;
        monkey.SetParent(null);
        monkeyVelocity = throwVelocity;
        timeSinceDeath = 0f;
        nextScreenShown = false;
    }

    private void Update()
    {
        monkeyVelocity += Vector3.up * (-9.81f * Time.deltaTime);
        monkey.position += monkeyVelocity * Time.deltaTime;
        timeSinceDeath += Time.deltaTime;

        if (!nextScreenShown && timeSinceDeath >= timeBeforeNextScreen)
        {
            nextScreenShown = true;

            if (playerManager.isPlayerFirstDeath())
                RaftRevivalManager.GetInstance().CountDown();
            else
                GameManager.GetInstance().EndGame();
        }
    }

    public void ResetMonkey()
    {
        enabled = false;
    }
}
