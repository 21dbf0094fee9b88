/*
 * Each frame sets the local position to x 0, height Ydist, and the player's world z minus Zdist.
 */
using UnityEngine;

public class CameraSegureCar : MonoBehaviour {
	
	
	public Transform car;
	public float Ydist;
	public float Zdist;


	void Start () {
	
		car = GameObject.FindGameObjectWithTag("Player").transform;

	}
	
	// Update is called once per frame
	void Update () {

		transform.localPosition = new Vector3( 0, Ydist, car.position.z - Zdist );
	
	}
}
