/*
 * Keeps this camera at the Player's x plus offset.x, and in XY mode at its y plus offset.y too,
 * always keeping its own z; it stops moving once the RunController reports game over.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public enum FollowAxes { X, XY } 
	public FollowAxes followAxes;

	public Transform Player;
	public Vector2 offset;
	
	private Transform thisTransform;
	private RunController playerController;
	
	void Start () 
	{
		thisTransform = transform;
		playerController = Player.GetComponent<RunController>();
	}
	void Update () 
	{
		if (playerController.gameOver == false)
		{
			if (followAxes == FollowAxes.X)
			{
				// In X mode offset.y is a fixed height, not relative to the player.
				thisTransform.position = new Vector3(Player.position.x + offset.x, offset.y, thisTransform.position.z);
			}
			else
			{
				thisTransform.position = new Vector3(Player.position.x + offset.x, Player.position.y + offset.y, thisTransform.position.z);
			}
		}
	}
}
