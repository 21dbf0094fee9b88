/*
 * Moves this camera on each physics step to follow the RunController player's x, and also its y in
 * XY mode, and stops moving once that controller reports game over; device tilt shifts it
 * sideways.
 */
using UnityEngine;

public class cameraSegueAntStres : MonoBehaviour {

    public FollowAxes followAxes;

    public enum FollowAxes
    {
        X,
        XY
    }

    public Transform Player;
    public Vector2 offset;

    private Transform thisTransform;

    private RunController playerController;

    void Start()
    {
        thisTransform = transform;
        playerController = Player.GetComponent<RunController>();
    }

    void FixedUpdate()
    {
        if (!playerController.gameOver)
        {
            if (followAxes == FollowAxes.X)
            {
                // Tilt lead: with acceleration.x at 0.5 and a 0.02 s step, the camera sits 0.4
                // units left of player x plus offset.x. In X mode the height stays at offset.y.
                thisTransform.position = new Vector3(Player.position.x + offset.x - 40 * Input.acceleration.x * Time.deltaTime, offset.y, thisTransform.position.z);
            }
            else
            {
                thisTransform.position = new Vector3(Player.position.x + offset.x - 40 * Input.acceleration.x * Time.deltaTime, Player.position.y + offset.y, thisTransform.position.z);
            }
        }
    }
}
