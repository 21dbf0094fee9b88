using UnityEngine;

/// <summary>
/// Start and Update are empty; the component only carries a traffic controller reference.
/// </summary>
public class collisPlayer : MonoBehaviour {

    float velocita;
    float AltaVelocita;

    public TrafficCarController TrafCarContr;

    // Use this for initialization
    void Start () {

       

	}
	
	// Update is called once per frame
	void Update () {

         
    }
  }
