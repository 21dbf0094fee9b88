/*
 * Places this object at height Ydist and Zdist behind the object tagged Player. For the first 0.1
 * s, until the Invoke sets primoFat, its x eases toward the car; after that it copies the car's x
 * exactly.
 */
using UnityEngine;

public class cameraseguicarmoto : MonoBehaviour {

    public Transform car;


    public float Ydist;
    public float Zdist;

    Vector3 Vec;
    Vector3 carPos;

    bool primoFat;

    // Use this for initialization
    void Start () {

        car = GameObject.FindGameObjectWithTag("Player").transform;

        Invoke("primofatto", 0.1f);

        

    }

    void primofatto()
    {
        primoFat = true;
    }
	
	// Update is called once per frame
	void Update () {

        if (primoFat)
        {
            carPos = car.position;

            Vec = new Vector3(carPos.x, Ydist, carPos.z - Zdist);
            transform.localPosition = Vec;
        }
        else
        {

            // Moves 2·deltaTime of the remaining gap, so a gap of 10 at 0.016 s moves 0.32 units.
            float xCamera = Vec.x + (car.position.x - Vec.x) * Time.deltaTime * 2;

            transform.localPosition = new Vector3(xCamera, Ydist, (car.position.z - Zdist));

            Vec = transform.localPosition;

        }      

	}
  }
