/*
 * Plays one of three tracks chosen at random, never the same as the previous one, and picks the
 * next after a set time per track: 160, 157 or 192 s. Random.Range(1,4) returns 1 to 3, and a
 * repeat pick is retried after 0.1 s. annullaCanzone cancels pending picks and stops canzone, so a
 * track must have started first.
 */
using UnityEngine;

public class MusicaSottofondo : MonoBehaviour {
	
	public AudioSource canzone1;
	public AudioSource canzone2;
	public AudioSource canzone3;
	public AudioSource canzone;
	public int sceltaVec;
	public int scelta;
	
	void Start () {
		
		RandomCanzone ();
	}
	
	public void RandomCanzone () {
	
		scelta=Random.Range(1,4);
		
		if (scelta==sceltaVec) {Invoke ("RandomCanzone",0.1f);}
		else  {
			
			PartiCanzone();
			
			sceltaVec=scelta;
		}
		
	}
	
	public void annullaCanzone () {
		
		CancelInvoke("RandomCanzone");
		CancelInvoke("PartiCanzone");
		canzone.Stop();
	}
	
	public void PartiCanzone () { 
		
		switch (scelta) {
		


		case 1:
	
		canzone=canzone1;
		canzone.Play();
		Invoke("RandomCanzone",160f);
		
		
		break;
		
		case 2:
		
		canzone=canzone2;
		canzone.Play();
		Invoke("RandomCanzone",157f);
		
		
		break;
		
		case 3:
		
		canzone=canzone3;
		canzone.Play();
		Invoke("RandomCanzone",192f);
		
		
		break;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
