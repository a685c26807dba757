/*
 * Drives the player's raft on each physics step. Touch input slides the raft sideways toward the
 * finger's world x and tilts it, while flags set by public calls (jump, ascend, thrown aside,
 * blocked, drowning, dead) choose which branch of movement runs. MakePlayerJump turns on gravity
 * and gives an upward impulse, then ManageRaftJump follows the rise and fall and calls StopJump
 * when the raft comes back down to -0.38. KillThePlayer freezes the game and records where the
 * raft died, RevivePlayer puts it back there, and EndPlayerResurrection clears the flag that
 * pauses FixedUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;


public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by GetInstance and then reused by every caller.
    /// </summary>
    static private PlayerManager instance;

    public Camera mainCamera;
    public float speed;
    /// <summary>
    /// Seconds that BlinkPlayer keeps the model flickering, with temporary invincibility, after the
    /// bonus ends.
    /// </summary>
    public float temporaryInvincibilityTime;
    /// <summary>
    /// Appended to the analytics event key when the player dies.
    /// </summary>
    public string currSequence;

    public ParticleSystem invincibilityParticles;
    public ParticleSystem resurrectionLight;
    public ParticleSystem starParticle;
    public ParticleSystem foamParticles;
    public ParticleSystem fallingParticles;

    private GameManager gameManager;
    private RaftRevivalManager raftRevivalManager;
    private BonusManager bonusManager;
    private SoundManager soundManager;
    private AnimationManager animationManager;
    private ForwardMovement forwardMovement;
    private AfterDeathBehavior afterDeathBehavior;
    private Transform raftTransform;
    private Rigidbody characterRigidbody;


    public GameObject monkey;
    public GameObject singeModelisation;
    /// <summary>
    /// Captured in Awake, before any death, so RevivePlayer can reattach the monkey at the same
    /// local spot.
    /// </summary>
    private Vector3 monkeyOriginalPosition;

    private bool isInvincible;
    private bool isTemporaryInvincible;
    private bool isDead;
    private Vector3 deathPosition;
    private bool isAscending;
    private bool isJumping;
    private bool isFalling;
    private bool blockedOnRight;
    private bool blockedOnLeft;
    private bool isDrowning;
    private bool canControl;
    /// <summary>
    /// Stays true until the first revive, and PlayerDying uses it to choose between the revival
    /// countdown and the end of the game.
    /// </summary>
    private bool firstDeath;
    private bool isResurrecting;

    /// <summary>
    /// The value -1 means no jump has recorded a speed yet, and StopJump then leaves the game speed
    /// alone.
    /// </summary>
    float speedBeforeJump;

    /// <summary>
    /// These two vectors are the ends of the current Lerp segment, and moveProgression is its t.
    /// </summary>
    Vector3 startPosition = new Vector3();
    Vector3 destinationPosition = new Vector3();

    float moveProgression;



    private PlayerManager() { }

    /// <summary>
    /// Caches its own Rigidbody and transform, the sibling and child components, and the manager
    /// singletons that the other methods use.
    /// </summary>
    private void Awake()
    {
        characterRigidbody = this.GetComponent<Rigidbody>();
        gameManager = GameManager.GetInstance();
        soundManager = SoundManager.GetInstance();
        animationManager = AnimationManager.GetInstance();
        bonusManager = BonusManager.GetInstance();
        raftRevivalManager = RaftRevivalManager.GetInstance();
        forwardMovement = GetComponent<ForwardMovement>();
        afterDeathBehavior = GetComponentInChildren<AfterDeathBehavior>();
        monkeyOriginalPosition = monkey.transform.localPosition;
        canControl = true;
        firstDeath = true;
        speedBeforeJump = -1.0f;

        raftTransform = transform;
    }

    /// <summary>
    /// Nothing moves while resurrecting, so the raft stays at deathPosition until
    /// EndPlayerResurrection. MoveRaft runs first, so ascension and jump tilts are added on top of
    /// its rotation.
    /// </summary>
    void FixedUpdate()
    {
        if (!isResurrecting)
        {
            MoveRaft();
            if (isAscending)
            {
                ManageRaftAscension();
            }
            if (isJumping || isFalling)
            {
                ManageRaftJump();
            }
        }
    }


    /// <summary>
    /// Only the first matching branch runs: touch steering while alive and in control, spinning
    /// while drowning, recovery after being thrown, then self-righting when idle.
    /// </summary>
    private void MoveRaft()
    {

        Vector3 raftPosition = raftTransform.position;
        Quaternion raftRotation = raftTransform.rotation;

        // Mouvement du radeau
        if (!isDead && canControl && Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            float finalPosition;

            // The z value of 6 is only a depth from the camera; only the x of the result is used.
            Vector3 newTouchPosition = mainCamera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 6f));
            // A positive value means the finger is left of the raft. For example, a raft at 0.5
            // and a touch at -0.3 give 0.8, which is refused only if blockedOnLeft is set.
            float raftToTouchDistance = raftPosition.x - newTouchPosition.x;

            // Si l'utilisateur n'est pas sur un côté bloqué ou que le mouvement ne va pas faire dépasser le radeau
            if ((raftToTouchDistance < 0 && !blockedOnRight) || (raftToTouchDistance > 0 && !blockedOnLeft) || raftToTouchDistance == 0)
            {

                // Si la position ou la destination a changé on reset la vitesse et le temps écoulé
                if (startPosition != raftPosition || destinationPosition != newTouchPosition)
                {
                    // The raft moved on the previous step, so this normally resets every step.
                    // Each step then covers currentSpeed × deltaTime of the remaining gap, for
                    // example 5 × 0.02 = 10%.
                    startPosition = raftPosition;
                    destinationPosition = newTouchPosition;
                    moveProgression = 0f;
                }

                // Steering is slower in the air: 1.5 while rising and 2 while falling.
                float currentSpeed = isJumping == true ? 1.5f : (isFalling ? 2f : speed);

                // On fait avancer le temps écoulé selon la vitesse souhaitée
                moveProgression += currentSpeed * Time.deltaTime;

                // On applique la formule linéaire
                finalPosition = Vector3.Lerp(startPosition, newTouchPosition, moveProgression).x;


                // On déplace le radeau
                raftTransform.position = new Vector3(finalPosition, raftPosition.y, mainCamera.transform.position.z + 4.65f);
            }
            else
            {
                // A move toward a blocked side does nothing, and the segment restarts once it is
                // allowed.
                moveProgression = 0f;
            }

            // Rotation du radeau
            float lookAtTouch = raftToTouchDistance * 50f;
            // The tilt is 50 degrees per unit of distance, capped at ±30. For example, a gap of
            // 0.4 gives 20°, and a gap of 1 gives 50°, clamped to 30°.
            lookAtTouch = Mathf.Clamp(lookAtTouch, -30f, 30f);
            Quaternion finalOrientation = Quaternion.Euler(0, 0, lookAtTouch);
            // The tilt eases more slowly while jumping, at rate 4 instead of 10.
            raftTransform.rotation = Quaternion.Slerp(raftRotation, finalOrientation, Time.deltaTime * (isJumping ? 4f : 10f));

            // Animations
            if (!animationManager.GetBool("isSwingingLeft") && raftToTouchDistance > 0.002f)
            {
                animationManager.SwingToTheLeft();
            }
            if (!animationManager.GetBool("isSwingingRight") && raftToTouchDistance < -0.002f)
            {
                animationManager.SwingToTheRight();
            }

            // Stopping needs the gap below 0.001 while starting needs it above 0.002, so a gap
            // between those values keeps the current swing state.
            if (animationManager.GetBool("isSwingingLeft") && raftToTouchDistance < 0.001f)
            {
                animationManager.StopSwingingToTheLeft();
            }
            if (animationManager.GetBool("isSwingingRight") && raftToTouchDistance > -0.001f)
            {
                animationManager.StopSwingingToTheRight();
            }
        }
        // Sur la noyade, on fait tourner le radeau
        else if (isDrowning)
        {
            // KillThePlayer has set isDead by the time this runs, so touch is ignored and the raft
            // spins 6° about y on each physics step.
            raftTransform.Rotate(new Vector3(0, 6, 0));
        }
        // Si avant la mort il a été poussé d'un côté, on replace le radeau        
        else if (!canControl)
        {
            // After ThrowPlayerOnASide, control returns once the raft passes ±1.92 or hits a
            // blocked side. If no side is blocked, the raft snaps to ±1.9, so x = 2.05 becomes
            // 1.9.
            if (raftPosition.x >= 1.92f || raftPosition.x <= -1.92f || blockedOnLeft || blockedOnRight)
            {
                characterRigidbody.velocity = Vector3.zero;
                if (!blockedOnLeft && !blockedOnRight)
                {
                    raftTransform.position = new Vector3(raftPosition.x <= -1.9f ? -1.9f : 1.9f, raftPosition.y, raftPosition.z);
                }
                canControl = true;
            }
        }
        // Redressement et stop animation quand on intercepte le moindre mouvement
        else if (!isDead && !isJumping && !isAscending)
        {
            // The raft is only righted when no finger is down, and never while dead, jumping or
            // ascending.
            if (raftRotation.x != 0 || raftRotation.z != 0)
            {
                raftRotation = Quaternion.Slerp(raftRotation, Quaternion.identity, Time.deltaTime * (isJumping ? 2f : 8f));
                // These limits compare raw quaternion components, not angles. Within 0.01 the raft
                // snaps flat and the swing animations end.
                if (raftRotation.z > -0.01f && raftRotation.z < 0.01f && raftRotation.x > -0.01f && raftRotation.x < 0.01f)
                {
                    raftTransform.rotation = Quaternion.identity;

                    // Rotation du singe
                    animationManager.PlayIdle();
                    animationManager.StopSwinging();
                }
                else
                {
                    raftTransform.rotation = raftRotation;
                }
            }
        }
    }

    /// <summary>
    /// Each physics step while isAscending is set, the raft rises 0.1 and 0.03 is taken from the x
    /// component of its rotation. This continues until MakePlayerJump or KillThePlayer clears the
    /// flag.
    /// </summary>
    private void ManageRaftAscension()
    {
        Vector3 position = raftTransform.position;
        Quaternion rotation = raftTransform.rotation;

        raftTransform.rotation = new Quaternion(rotation.x - 0.03f, rotation.y, rotation.z, rotation.w);
        raftTransform.position = new Vector3(position.x, position.y + 0.1f, position.z);
    }

    /// <summary>
    /// The sign of the vertical velocity selects the phase. The first downward step switches the
    /// state from jumping to falling, and the fall animation and sound play only once.
    /// </summary>
    private void ManageRaftJump()
    {
        Quaternion rotation = raftTransform.rotation;
        if (characterRigidbody.velocity.y > 0) // Phase de montée
        {
            raftTransform.rotation = new Quaternion(rotation.x - 0.005f, rotation.y, rotation.z, rotation.w);
        }
        else if (characterRigidbody.velocity.y < 0) // Phase de chute
        {
            raftTransform.rotation = new Quaternion(rotation.x + 0.01f, rotation.y, rotation.z, rotation.w);
            if (!isFalling)
            {
                animationManager.Fall();
                soundManager.PlayFallingSound();
                isFalling = true;
                isJumping = false;
            }
        }

        // -0.38 is the water height, the same value used for deathPosition and the landing
        // particles.
        if (raftTransform.position.y <= -0.38f)
        {
            transform.position = new Vector3(raftTransform.position.x, -0.38f, raftTransform.position.z);
            StopJump();
            fallingParticles.transform.position = new Vector3(raftTransform.position.x, -0.38f, raftTransform.position.z + 0.5f);
            fallingParticles.Play();
        }
    }


    // Fonction activée quand le radeau retombe
    private void StopJump()
    {
        foamParticles.Play();
        isFalling = false;
        isJumping = false;
        // Turning gravity off and zeroing velocity keeps the raft at the clamped height.
        characterRigidbody.useGravity = false;
        characterRigidbody.velocity = Vector3.zero;

        soundManager.PlayAfterRamp();
        // Restores the speed saved by MakePlayerJump, but only after a jump has recorded one.
        if (speedBeforeJump != -1.0f) gameManager.ChangeSpeed(speedBeforeJump, true);
        if (isInvincible) animationManager.GetBoosted();
    }

    /// <summary>
    /// The sign of sens gives the direction of a 15-unit impulse. canControl stays false, so
    /// MoveRaft's recovery branch runs until it hands control back.
    /// </summary>
    public void ThrowPlayerOnASide(float sens)
    {
        canControl = false;
        characterRigidbody.AddForce(Vector3.right * 15f * sens, ForceMode.Impulse);
    }

    /// <summary>
    /// Turning invincibility on while it is already on is ignored. Turning it off always runs and
    /// starts the blinking window of temporary invincibility. Activation adds 12 to the game speed.
    /// </summary>
    public void setInvincibility(bool invincible)
    {
        if ((!isInvincible && invincible) || !invincible)
        {
            isInvincible = invincible;
            if (invincible) // on active
            {
                invincibilityParticles.Play();
                animationManager.GetBoosted();
                gameManager.ChangeSpeed(gameManager.GetGameSpeed() + 12f, false);
            }
            else // on desactive
            {
                invincibilityParticles.Stop();
                animationManager.StopBoost();
                gameManager.ChangeSpeed(gameManager.GetGameSpeed(), false);
                isTemporaryInvincible = true;
                StartCoroutine(BlinkPlayer());
            }
        }
    }

    /// <summary>
    /// The blocking flag stays set until UnblockPlayerSide and stops MoveRaft from steering toward
    /// that side.
    /// </summary>
    public void PlayerTouched(bool touchedOnLeft, bool shouldBeBlocked)
    {
        if (touchedOnLeft)
        {
            animationManager.LoseBalance(true);
            if (shouldBeBlocked) blockedOnLeft = true;
        }
        else
        {
            animationManager.LoseBalance(false);
            if (shouldBeBlocked) blockedOnRight = true;
        }
    }

    /// <summary>
    /// True during the bonus, and also during the blink window and the whole resurrection.
    /// </summary>
    public bool IsPlayerInvincible()
    {
        return isInvincible || isTemporaryInvincible;
    }

    public bool IsPlayerDead()
    {
        return isDead;
    }

    private IEnumerator BlinkPlayer()
    {
        float startTime = Time.time;

        // The model toggles every 0.05 s until temporaryInvincibilityTime has passed, so 2 s gives
        // about 40 toggles. The final SetActive(true) leaves the model visible.
        while (Time.time - temporaryInvincibilityTime < startTime)
        {
            singeModelisation.SetActive(!singeModelisation.activeSelf);
            yield return new WaitForSeconds(0.05f);
        }

        isTemporaryInvincible = false;
        singeModelisation.SetActive(true);
    }

    /// <summary>
    /// The guard makes repeat calls, and calls during resurrection, do nothing.
    /// </summary>
    public void KillThePlayer()
    {
        if (!isDead && !isResurrecting)
        {
            Debug.Log(currSequence);
            Analytics.CustomEvent("Raft", new Dictionary<string, object>
            {
                { "RaftDead_"+currSequence, 1 }
            });

            isDead = true;
            isJumping = false;
            isFalling = false;
            isAscending = false;
            animationManager.Die();
            forwardMovement.enabled = false;
            // A drowning skips the after-death behaviour and raft destruction, because MoveRaft
            // spins the raft instead.
            if (!isDrowning)
            {
                afterDeathBehavior.enabled = true;
                animationManager.DestroyRaft();
            }
            gameManager.ChangeSpeed(0.0f, true);
            gameManager.StopShowingLife();
            characterRigidbody.useGravity = true;

            foamParticles.Stop();
            // The height is pinned to the water level, so a revive after a death in mid-air lands
            // on the surface.
            deathPosition = new Vector3(raftTransform.position.x, -0.38f, raftTransform.position.z);
        }
    }

    /// <summary>
    /// isResurrecting halts FixedUpdate right away. isTemporaryInvincible stays set until
    /// EndPlayerResurrection, which also removes the halt.
    /// </summary>
    public void RevivePlayer()
    {
        isTemporaryInvincible = true;
        isResurrecting = true;

        afterDeathBehavior.ResetMonkey();

        firstDeath = false;
        isDead = false;
        isDrowning = false;

        blockedOnLeft = false;
        blockedOnRight = false;
        characterRigidbody.useGravity = false;
        characterRigidbody.velocity = Vector3.zero;
        forwardMovement.enabled = true;

        soundManager.PlayRevive();


        raftTransform.position = deathPosition;

        // The monkey is reattached to the raft and put back at the local position saved in Awake.
        monkey.transform.SetParent(raftTransform);
        monkey.transform.localPosition = monkeyOriginalPosition;


        raftTransform.rotation = Quaternion.identity;


        animationManager.RevivePlayer();
        resurrectionLight.Play();


        StartCoroutine(WaitForPlayerResurrection());



    }

    /// <summary>
    /// After 2 seconds the light is stopped and cleared, and the game manager's countdown begins.
    /// </summary>
    private IEnumerator WaitForPlayerResurrection()
    {
        yield return new WaitForSeconds(2f);

        resurrectionLight.Stop();
        resurrectionLight.Clear();
        gameManager.StartDecount();
    }
    /// <summary>
    /// Play resumes at speed 7 with an invincibility bonus, and only now does FixedUpdate move the
    /// raft again.
    /// </summary>
    public void EndPlayerResurrection()
    {
        gameManager.ChangeSpeed(7f, true);
        bonusManager.StartInvincibilityBonus();
        foamParticles.Play();
        isTemporaryInvincible = false;
        isResurrecting = false;
    }


    /// <summary>
    /// isDrowning must be set before KillThePlayer so that the kill takes the drowning path.
    /// </summary>
    public void DrownThePlayer()
    {
        isDrowning = true;
        KillThePlayer();
        StartCoroutine(PlayerDying());
    }

    // Cette fonction permet au joueur d'avoir le temps de voir ses monkeys être projetés puis
    // elle passer à un autre écran en fonction de son nombre de vies
    IEnumerator PlayerDying()
    {
        yield return new WaitForSeconds(1.5f);

        // The first death opens the revival countdown, and any death after a revive ends the game.
        if (firstDeath)
        {
            raftRevivalManager.CountDown();
            gameManager.ChangeSpeed(0f, true);
        }
        else
        {
            gameManager.EndGame();
        }
    }

    /// <summary>
    /// A landing in progress is finished first, so the jump flags are cleared before ascension
    /// starts.
    /// </summary>
    public void MakePlayerAscend()
    {
        if (!isDead)
        {
            if (isFalling) StopJump();

            isAscending = true;
            foamParticles.Stop();
        }
    }

    public void MakePlayerJump()
    {
        if (!isDead)
        {

            isAscending = false;
            isJumping = true;
            characterRigidbody.useGravity = true;
            characterRigidbody.AddForce(Vector3.up * 6, ForceMode.Impulse);
            animationManager.StopSwinging();
            soundManager.PlayJumpingSound();

            // Saved for StopJump to restore. Without invincibility the game slows to 9 while
            // airborne.
            speedBeforeJump = gameManager.GetGameSpeed();
            if (!isInvincible) gameManager.ChangeSpeed(9f, false);
        }
    }

    public bool isPlayerAscending()
    {
        return isAscending;
    }

    public bool isPlayerJumping()
    {
        return isJumping;
    }

    public bool isPlayerFirstDeath()
    {
        return firstDeath;
    }

    /// <summary>
    /// Clears a flag set by PlayerTouched.
    /// </summary>
    public void UnblockPlayerSide(bool isLeft)
    {
        if (isLeft)
        {
            blockedOnLeft = false;
        }
        else
        {
            blockedOnRight = false;
        }
    }

    /// <summary>
    /// This is a coroutine, so callers must start it with StartCoroutine. Clear removes the
    /// particles still alive after Stop.
    /// </summary>
    public IEnumerator PlayStarParticle()
    {
        starParticle.Play();
        yield return new WaitForSeconds(0.5f);
        starParticle.Stop();
        starParticle.Clear();
    }

    /// <summary>
    /// The lookup needs an active object named "Raft" in the scene on the first call.
    /// </summary>
    static public PlayerManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("Raft").GetComponent<PlayerManager>();
        }
        return instance;
    }
}
