/*
 * Shakes the main camera sideways once each time StartShaking is called. Update drives the
 * camera's x with a ping-pong measured from the shake start, then puts the camera back at the
 * recorded x and y once the swing returns. The z value is always kept.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private static CameraShake instance;

    private Vector3 originalCameraPosition;
    private bool shaking = false;
    private Transform mainCameraTransform;
    private float shakeTime = 0f;
    private bool hasMadeOneTurn = false;

    private CameraShake()
    { }

    private void Awake()
    {
        mainCameraTransform = Camera.main.transform;
        // Only x and y are recorded; z is taken from the live camera each time the position is
        // restored.
        originalCameraPosition = new Vector3(mainCameraTransform.position.x, mainCameraTransform.position.y);
    }

    private void Update()
    {
        if (shaking)
        {
            shakeTime += Time.deltaTime;
            // PingPong over shakeTime / 0.1 with length 0.5 moves x from 0 to 0.5 in the first
            // 0.05 s and back to 0 by 0.1 s.
            mainCameraTransform.position = new Vector3(Mathf.PingPong(shakeTime / .1f, .5f), mainCameraTransform.position.y, mainCameraTransform.position.z);
            float distance = Mathf.Abs(mainCameraTransform.position.x - originalCameraPosition.x);

            // Requiring one move of more than 0.1 first keeps the shake from ending on its opening
            // frames, while x may still be within 0.1 of the recorded x.
            if (!hasMadeOneTurn && distance > .1f)
                hasMadeOneTurn = true;

            if (distance < .1f && hasMadeOneTurn)
            {
                shaking = false;
                mainCameraTransform.position = new Vector3(originalCameraPosition.x, originalCameraPosition.y, mainCameraTransform.position.z);
            }
        }
    }

    public void StartShaking()
    {
        shakeTime = 0;
        mainCameraTransform.position = new Vector3(originalCameraPosition.x, originalCameraPosition.y, mainCameraTransform.position.z);
        shaking = true;
        hasMadeOneTurn = false;
    }

    public static CameraShake GetInstance()
    {
        if (instance == null)
        {
            instance = Camera.main.GetComponent<CameraShake>();
        }

        return instance;
    }
}
