using UnityEngine;

public class CieloADistanza : MonoBehaviour {
	Transform Giocat;
	Vector3 OffsetIniz;
	
	
	// Use this for initialization
	void Start () {
		Giocat = GameObject.FindGameObjectWithTag ("Player").GetComponent("Transform") as Transform;
	
	}
	

	// Update is called once per frame
	void Update () {
		// The sky follows only the player's z; x and y are held at zero.
		transform.position=new Vector3(0,0,Giocat.position.z);
	}
}
