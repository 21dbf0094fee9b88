/*
 * Keeps this object at the offset from the object tagged coupeNer that it had at Start, and turns
 * it each frame to follow that target's heading.
 */
using UnityEngine;

public class SeguiOmbraPlayer : MonoBehaviour {

    public Transform SeguiPerOmbra;

    Vector3 offset;

    // Use this for initialization
    void Start() {
        SeguiPerOmbra = GameObject.FindGameObjectWithTag("coupeNer").GetComponent("Transform") as Transform;
        offset = transform.position - SeguiPerOmbra.position;

    }

    // Update is called once per frame
    void Update() {
        
        float pointOfView = SeguiPerOmbra.eulerAngles.y;
       
        transform.position = SeguiPerOmbra.position + offset;
        // X is fixed at 270 degrees, and Y is the target's heading plus 180, so a target at 90
        // gives 270.
        transform.eulerAngles = new Vector3(270, pointOfView + 180, 0);

    }

}
