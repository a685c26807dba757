/*
 * Holds no state or behavior beyond being found once by the scene object name TutorialManager and
 * cached for later GetInstance calls.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    private static TutorialManager instance;

    private TutorialManager()
    { }

    public static TutorialManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        }

        return instance;
    }
}
