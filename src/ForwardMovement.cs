/*
 * Moves its object along world z at the game speed each frame. The starting speed is read in
 * Start, and later speeds come from GameManager's SpeedChanged event, which is joined in Awake and
 * left in OnDestroy.
 */
using UnityEngine;

public class ForwardMovement : MonoBehaviour
{
    private GameManager gameManager;
    private float speed;

    void Awake()
    {
        gameManager = GameManager.GetInstance();
        gameManager.SpeedChanged += SpeedChanged;
    }

    void Start()
    {
        speed = gameManager.GetGameSpeed();
    }

    void Update()
    {
        // Speed is in units per second, so at 10 and a 0.02 s frame the object moves 0.2 along z.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + speed * Time.deltaTime);
    }

    void OnDestroy()
    {
        gameManager.SpeedChanged -= SpeedChanged;
    }

    public void SpeedChanged(object sender, SpeedChangedEventArgs e)
    {
        speed = e.newSpeed;
    }

}
