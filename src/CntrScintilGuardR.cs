using UnityEngine;

public class CntrScintilGuardR : MonoBehaviour {
	
	private ParticleSystem ParticleDX;
	public AudioSource struscio;
	private bool StoStrusciando=false;
	public TrafficCarController giocatore;
	
	
	void OnCollisionEnter(Collision collision){	
		if(collision.gameObject.tag=="Player"){
			ParticleDX.Play();
			struscio.Play();
			StoStrusciando=true;
		}
	}
	/// <summary>
	/// Stops on any contact ending, not only the player's.
	/// </summary>
	void OnCollisionExit(Collision collision){	
		ParticleDX.Stop();
		struscio.Stop();
		StoStrusciando=false;
		giocatore.stostrusciando=false;
	}	
	
	void Start () {
		// Uses an object tagged ParticleDestr found at Start.
		ParticleDX=GameObject.FindGameObjectWithTag("ParticleDestr").GetComponent("ParticleSystem") as ParticleSystem;
		giocatore = GameObject.FindGameObjectWithTag ("Player").GetComponent("TrafficCarController") as TrafficCarController;
		
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {
		// Every rail runs this, so only the touched one writes the flag; OnCollisionExit clears it.
		if(StoStrusciando==true){
		giocatore.stostrusciando=true;
		}
		
	}
}
