/*
 * Wraps two Animator components, the animal's and the raft's, behind named gameplay actions, so
 * callers trigger states, bools and triggers without handling parameter names. Awake stores the
 * component as the shared instance and looks up both animators by scene object name, so every
 * action needs Awake to have run first. GetInstance falls back to a scene search when it is called
 * before that. Swing calls are gated by the boost bool and the balance states, and death clears
 * pending touch triggers before firing its own.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    private static AnimationManager instance;

    private Animator animalAnimator;
    private Animator raftAnimator;

    private AnimationManager()
    { }

    private void Awake()
    {
        instance = this;
        animalAnimator = GameObject.Find("Animal").GetComponent<Animator>();
        raftAnimator = GameObject.Find("RaftObject").GetComponent<Animator>();
    }

    public bool GetBool(string parameterName)
    {
        return animalAnimator.GetBool(parameterName);
    }

    public void PlayIdle()
    {
        animalAnimator.CrossFade("Idle", .3f);
    }

    /// <summary>
    /// Starts the left swing only when the animal is not boosted and layer 0 is not in either
    /// LosingBalance state; otherwise the call does nothing and isSwingingLeft keeps its value.
    /// </summary>
    public void SwingToTheLeft()
    {
        AnimatorStateInfo currentAnimState = animalAnimator.GetCurrentAnimatorStateInfo(0);

        if (!animalAnimator.GetBool("isBoosted") && !currentAnimState.IsName("LosingBalanceLeft") && !currentAnimState.IsName("LosingBalanceRight"))
        {
            animalAnimator.CrossFade("LeftSwing", .2f);
            animalAnimator.SetBool("isSwingingLeft", true);
        }
    }

    public void StopSwingingToTheLeft()
    {
        animalAnimator.SetBool("isSwingingLeft", false);
    }

    public void SwingToTheRight()
    {
        AnimatorStateInfo currentAnimState = animalAnimator.GetCurrentAnimatorStateInfo(0);
        if (!animalAnimator.GetBool("isBoosted") && !currentAnimState.IsName("LosingBalanceLeft") && !currentAnimState.IsName("LosingBalanceRight"))
        {
            animalAnimator.CrossFade("RightSwing", .2f);
            animalAnimator.SetBool("isSwingingRight", true);
        }
    }

    public void StopSwingingToTheRight()
    {
        animalAnimator.SetBool("isSwingingRight", false);
    }

    public void StopSwinging()
    {
        animalAnimator.SetBool("isSwingingLeft", false);
        animalAnimator.SetBool("isSwingingRight", false);
    }

    public void Fall()
    {
        animalAnimator.SetTrigger("isFalling");
    }

    public void GetBoosted()
    {
        animalAnimator.SetTrigger("startBoost");
        animalAnimator.SetBool("isBoosted", true);
    }

    public void StopBoost()
    {
        animalAnimator.SetBool("isBoosted", false);
    }

    /// <summary>
    /// Fires the touch trigger for the given side only if layer 0 is not already in the state of
    /// the same name, so repeated hits during that state do not queue another trigger. When isLeft
    /// is true and that state is playing, the else branch runs but its check fails, so nothing is
    /// set.
    /// </summary>
    public void LoseBalance(bool isLeft)
    {
        if (isLeft && !animalAnimator.GetCurrentAnimatorStateInfo(0).IsName("isTouchedLeft"))
        {
            animalAnimator.SetTrigger("isTouchedLeft");
        }
        else
        {
            if (!isLeft && !animalAnimator.GetCurrentAnimatorStateInfo(0).IsName("isTouchedRight"))
            {
                animalAnimator.SetTrigger("isTouchedRight");
            }
        }
    }

    /// <summary>
    /// Clears the swing bools and any unconsumed touch trigger first, so isTouchedLeft or
    /// isTouchedRight cannot start a transition once isDead is set.
    /// </summary>
    public void Die()
    {
        StopSwinging();
        animalAnimator.ResetTrigger("isTouchedLeft");
        animalAnimator.ResetTrigger("isTouchedRight");

        animalAnimator.SetTrigger("isDead");
    }

    /// <summary>
    /// Cuts to Crushed with no blend and drops a pending isDead trigger so a later transition
    /// cannot consume it.
    /// </summary>
    public void Crushed()
    {
        animalAnimator.CrossFade("Crushed", 0);
        animalAnimator.ResetTrigger("isDead");
    }

    public void RevivePlayer()
    {
        raftAnimator.CrossFade("RaftIdle", 0);
        animalAnimator.CrossFade("Idle", .1f);
    }

    public void DestroyRaft()
    {
        raftAnimator.SetTrigger("destroyRaft");
    }

    public static AnimationManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("Animator").GetComponent<AnimationManager>();
        }

        return instance;
    }
}
