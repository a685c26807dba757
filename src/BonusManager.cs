/*
 * Handles the raft's pickups and the timed magnet and invincibility bonuses. OnTriggerEnter
 * dispatches on the collided object's name and calls into GameManager and SoundManager. It then
 * plays a pooled particle at the pickup's spot and returns the pickup to the pool. A coroutine
 * ticks both bonus timers down every 0.1 seconds, hiding the magnet object and ending
 * invincibility when they run out. StartInvincibilityBonus is public, so the invincibility bonus
 * can also be started from other code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    private static BonusManager instance;

    public GameObject magnet;
    public float magnetBonusTime;
    public float invincibilityBonusTime;
    public ParticleSystem highSpeedParticles;

    private int numberDiamonds;
    private GameManager gameManager;
    private PlayerManager playerManager;
    private PoolManager poolManager;
    private SoundManager soundManager;
    private TutorialManager tutorialManager;
    private RaftParticlesPoolManager raftParticlesPoolManager;
    private float magnetTimeRemaining = 0;
    private float invincibilityTimeRemaining = 0;

    private BonusManager()
    { }

    private void Awake()
    {
        playerManager = PlayerManager.GetInstance();
        gameManager = GameManager.GetInstance();
        poolManager = PoolManager.GetInstance();
        soundManager = SoundManager.GetInstance();
        tutorialManager = TutorialManager.GetInstance();
        raftParticlesPoolManager = RaftParticlesPoolManager.GetInstance();
        numberDiamonds = 0;
    }

    private void Start()
    {
        StartCoroutine(BonusManagerUpdate());
    }

    /// <summary>
    /// Runs one tick, waits 0.1 s, then starts a fresh copy of itself instead of looping. Each tick
    /// takes 0.1 from the timers, so a magnetBonusTime of 5 lasts about 50 ticks, a little over 5
    /// seconds because each wait ends on a frame.
    /// </summary>
    IEnumerator BonusManagerUpdate()
    {
        // The magnet timer only counts down while the player is alive; when the player is dead, or
        // no time is left, the magnet object is hidden and magnetTimeRemaining keeps its value.
        if (!playerManager.IsPlayerDead() && magnetTimeRemaining > 0)
        {
            magnetTimeRemaining -= 0.1f;

            if (magnetTimeRemaining <= 0)
                magnet.SetActive(false);
        }
        else
        {
            if (magnet.activeSelf == true)
                magnet.SetActive(false);
        }

        // Invincibility counts down whether or not the player is dead. At zero or below it is
        // switched off, and the speed particles are stopped and cleared.
        if (invincibilityTimeRemaining > 0)
        {
            invincibilityTimeRemaining -= 0.1f;

            if (invincibilityTimeRemaining <= 0)
            {
                playerManager.setInvincibility(false);
                highSpeedParticles.Stop();
                highSpeedParticles.Clear();
            }
        }

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(BonusManagerUpdate());
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bonus"))
        {
            ParticleSystem pickUpParticle;

            // Dispatch is by object name, so pickups must keep these exact names. Any other
            // Bonus-tagged name still gets the particle and is deactivated below.
            switch (other.name)
            {
                case "Diamond":
                    soundManager.PlayPickItemSound();
                    numberDiamonds += 1;
                    gameManager.NumberDiamondsChanged(numberDiamonds);

                    // GameManager is told about the 100th diamond before the count wraps back to
                    // zero.
                    if (numberDiamonds == 100)
                        numberDiamonds = 0;
                    break;

                case "Coin":
                    soundManager.PlayPickItemSound();
                    gameManager.AddGold();
                    break;

                case "SpeedUp":
                    // Speed pickups shift the game speed by 2 from its current value, so a speed
                    // of 10 becomes 12 here or 8 for SlowDown.
                    gameManager.ChangeSpeed(gameManager.GetGameSpeed() + 2, true);
                    soundManager.PlayPickItemSound();
                    break;

                case "SlowDown":
                    soundManager.PlayPickItemSound();
                    gameManager.ChangeSpeed(gameManager.GetGameSpeed() - 2, true);
                    break;

                case "Magnet":
                    magnet.SetActive(true);
                    // Picking up another magnet restarts the timer at the full bonus time rather
                    // than adding to what is left.
                    magnetTimeRemaining = magnetBonusTime;
                    soundManager.PlayAimant();
                    break;

                case "Invincibility":
                    StartInvincibilityBonus();
                    soundManager.PlayPower();
                    break;
            }

            pickUpParticle = raftParticlesPoolManager.GetPickUpParticle();
            pickUpParticle.transform.position = other.transform.position;
            // Started by method name, with the particle passed as the coroutine's single argument.
            StartCoroutine("PlayPickUpParticle", pickUpParticle);


            poolManager.DeactivateObject(other.gameObject);
        }
    }

    /// <summary>
    /// Plays the pooled particle for its configured duration, then stops it and clears its live
    /// particles.
    /// </summary>
    IEnumerator PlayPickUpParticle(ParticleSystem pickUpParticle)
    {
        pickUpParticle.Play();
        yield return new WaitForSeconds(pickUpParticle.duration);
        pickUpParticle.Stop();
        pickUpParticle.Clear();
    }

    public void StartInvincibilityBonus()
    {
        highSpeedParticles.Play();
        playerManager.setInvincibility(true);
        invincibilityTimeRemaining = invincibilityBonusTime;
    }

    public static BonusManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("Raft").GetComponent<BonusManager>();
        }

        return instance;
    }
}
