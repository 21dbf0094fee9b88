using UnityEngine;

public class OmbraSeguente : MonoBehaviour {
	
	public Transform SeguiPerOmbra;
	
	private Vector3 offset;
	
	void Start () {
		
		// The offset is taken once at start, so the shadow keeps its starting gap and never
		// rotates with the target.
		offset=transform.position-SeguiPerOmbra.position;
	}
	
	
	// Update is called once per frame
	void Update () {
	
		transform.position=SeguiPerOmbra.position+offset;
	}
}
