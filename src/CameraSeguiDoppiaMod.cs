/*
 * Places this camera behind the Player car, at height Ydist and Zdist back along z. For the first
 * 0.1 seconds it copies the car's x exactly. After that, x either eases toward the car's x at rate
 * velocCam or is held at 0, depending on attaccatoAx. The public methods switch between preset
 * distances and rates.
 */
using UnityEngine;

public class CameraSeguiDoppiaMod : MonoBehaviour {
	public Transform car;
	public float Ydist;
	public float Zdist;
	Vector3 Vec;
	Vector3 carPos;
	
	private bool primoFat;
	public bool attaccatoAx;
	private float xCamera;
	private float velocCam=3.5f;
	// Use this for initialization
	void Start () {
		
		car = GameObject.FindGameObjectWithTag ("Player").transform; 
		Invoke("primofatto",0.1f);
		// A motorbike starts with a faster horizontal follow.
		if ((car.GetComponent("TrafficCarController")as TrafficCarController).SonoMoto) {
			velocCam =10f;
		}		
	}
	void primofatto(){
		primoFat=true;
	}
	public void attaccaX(){
		attaccatoAx=true;
	}
	public void staccaX(){
		attaccatoAx=false;
	}
	public void attaccaAutoSogg(){
		Ydist=0.34f;
		Zdist=0.77f;
		velocCam =10f;
		attaccatoAx=true;
		velocCam = 25f;
	}
	public void attaccaAutoNorm(){
		Ydist=1.3f;
		Zdist=2.1f;		
		velocCam =10f;
		attaccatoAx=false;
		velocCam = 25f;
	}
	public void attaccaMotSogget(){
		Ydist=0.273f;
		Zdist=-0.1f;
		velocCam =10f;
		velocCam = 10f;
		
	}
	public void attaccaMotNormal(){
		Ydist=0.54f;
		Zdist=0.7f;	
		velocCam = 3f;
	}
	public void attaccaMOTO(){
		attaccatoAx=true;
		velocCam =10f;
	}
	void FixedUpdate(){
		
		if (!primoFat) {
						carPos = car.position;
						Vec = new Vector3 (carPos.x, Ydist, carPos.z - Zdist);
						transform.localPosition = Vec;
				} else {		
						if (attaccatoAx == true) {
								// Closes deltaTime × velocCam of the remaining gap each step; with
								// a 0.02 step and velocCam 25, it closes half.
								xCamera = Vec.x + (car.position.x - Vec.x) * Time.deltaTime * velocCam;
						} else {
								xCamera = 0;
						}
						transform.localPosition = new Vector3 (xCamera, Ydist, car.position.z - Zdist);		
						Vec = transform.localPosition;
				}
	}
}
