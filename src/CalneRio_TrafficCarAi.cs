/*
 * Drives one AI traffic car. A repeating FixedUpdate2 keeps it in its lane, overtakes or follows a
 * blocked car ahead, and recycles it once it falls too far behind or ahead of the player.
 * Recycling picks a spot ahead of the player and retries after 0.3 s while a car in that lane is
 * within 2 units. It then asks the traffic manager to destroy this object and spawn a replacement
 * with the chosen lane and speed. respawna marks a pending recycle, and Botto stops the car for
 * 0.8 s.
 */
using UnityEngine;
using System.Collections;


public class CalneRio_TrafficCarAi : MonoBehaviour {


	public Ago_GestTrafficoTutteAi GestTraffTuttAi;

	public int NumeroCorsia;
	public int NumeroCorsiaNew;

	public int sorpassLanc;

	public float velocita; 

	public Rigidbody thisCharactContr;
	private Rigidbody MaccDavant;

	public Transform Player;

	// automatic
	public float offsetDistAi = 6.0f;
	public float minDistAi = 5.0f;
	public float maxDistAi = 30.0f;
	public float minDistCancDiet = 4.0f;
	public float minDistCancAvan = 45.0f;


	// per spawn
	private float dist;
	private int TroppoVicini;
	private bool respawnato;
	private bool respawna;

	private float minVelo = 3.0f;
	private float maxVelo = 5.0f;

	private float CambCors;
	private float corsiaV;

	private bool FattoBotto;
	private bool FattoBotta;

	public bool sonoTIR;
	public int numinArr;

	private GameObject[] LinksCarAi;

	private bool StoSorpassando;
	private bool levafreccia;
	public GameObject luceFreccia;
	private int contaLampeggi;

	public void Botto ()
	{

		FattoBotto = true;
		thisCharactContr.velocity = Vector3.zero;
		Invoke ("fineBotto", 0.8f);
	
	}

	void fineBotto ()
	{

		FattoBotto = false;

	}



	// attivato dal Ai Car Player
	void DistanzeMoto ()
	{
		// Runs 1 s after Start when the player's controller reports SonoMoto, widening the spawn
		// window and the speed range.
		offsetDistAi = 30.0f; 
		minDistAi = 9.0f; 
		maxDistAi = 20.0f;
		minDistCancDiet = 4.0f; 
		minDistCancAvan = 55.0f;
		
		minVelo = 2.8f;
		maxVelo = 6.0f;
		
	}






	// Use this for initialization
	void Start () {
		respawnato = true;
		respawna = false;
		

		thisCharactContr = GetComponent<Rigidbody> ();
		GestTraffTuttAi = GameObject.FindGameObjectWithTag("GestoreTutte").GetComponent("Ago_GestTrafficoTutteAi") as Ago_GestTrafficoTutteAi;
		
		Player = GameObject.FindGameObjectWithTag("Player").transform;

		if ( (Player.GetComponent("TrafficCarController") as TrafficCarController).SonoMoto ) Invoke("DistanzeMoto",1.0f);

		// FixedUpdate2 is invoked here rather than by Unity, with a random period of 0.3 to 0.5 s
		// per car, which staggers the updates of different cars.
		InvokeRepeating("FixedUpdate2", 0.4f, Random.Range(0.3f, 0.5f));


		accendiFreccia();

	}




	public void SpawnCar (int numinArrM)
	{

		respawna = true;
		numinArr = numinArrM;

	
		if (respawna)
		{
			
			if (sonoTIR == false)
			{
				
				respawnato = false;
				TroppoVicini = 0;
				int TempNumeroCorsia;
				// Example with the defaults: a player at z 100, offset 6 and range 5 to 30 give a
				// spawn z between 111 and 136.
				float TempPosZ = Player.position.z + offsetDistAi  + Random.Range(minDistAi, maxDistAi); //lunghezza strada
				// Integer Random.Range excludes the upper bound, so this yields lanes 1 to 4.
				TempNumeroCorsia = Random.Range(1,5); // randomizza la corsia


				if (TempNumeroCorsia>4) TempNumeroCorsia = 4;
				// Converts lane to x: lane 1 gives 0.75 and lane 4 gives -0.75, each with a jitter
				// of up to 0.08.
				float TempPosX = 1.25f - 0.5f * TempNumeroCorsia + Random.Range(-0.08f, 0.08f);
				
				
				LinksCarAi = GestTraffTuttAi.cercaPosti();
				
				for (int i = 0; i < LinksCarAi.Length; i++)
				{
					
					dist = 0;
				
				
					if ( TempNumeroCorsia == (LinksCarAi[i].GetComponent("CalneRio_TrafficCarAi") as CalneRio_TrafficCarAi).NumeroCorsia)
					{
						dist = Vector3.Distance(new Vector3 (TempPosX, 0.1f, TempPosZ), LinksCarAi[i].transform.position);
						// Only cars in the same lane can block; any within 2 units of the
						// candidate spot causes a retry instead of a spawn.
						if (dist < 2.0f) TroppoVicini = 1;
					}
				}
				if (TroppoVicini == 1) 
				{

					StartCoroutine(SpawnCarRifai());
				}
				else 
				{
					okSpawnCar(TempPosX, TempPosZ , TempNumeroCorsia);

				}

				
				TroppoVicini = 0;
				dist = 0;

			}
			 else  
			{

				respawnato = false;
				TroppoVicini = 0;
				int TempNumeroCorsia;
				// Trucks always take lane 1, because Random.Range(1,2) returns only 1, and spawn
				// at least four times minDistAi past the offset: 20 to 30 units with the defaults.
				float TempPosZ = Player.position.z + offsetDistAi  + Random.Range(minDistAi * 4, maxDistAi); //lunghezza strada
				TempNumeroCorsia = Random.Range(1,2); // randomizza la corsia
				
				
				if (TempNumeroCorsia>4) TempNumeroCorsia = 4;
				float TempPosX = 1.25f - 0.5f * TempNumeroCorsia + Random.Range(-0.08f, 0.08f);


				// Trucks check every object tagged AiCar instead of the manager's list.
				GameObject[] TrafDietro = GameObject.FindGameObjectsWithTag("AiCar");
				
				for (int i = 0; i < TrafDietro.Length; i++)
				{
					
					dist = 0;
					
					
					if ( TempNumeroCorsia == (TrafDietro[i].GetComponent("CalneRio_TrafficCarAi") as CalneRio_TrafficCarAi).NumeroCorsia)
					{
						dist = Vector3.Distance(new Vector3 (TempPosX, 0.1f, TempPosZ), TrafDietro[i].transform.position);
						if (dist < 2.0f) TroppoVicini = 1;
					}
				
				}
				if (TroppoVicini == 1) 
				{
					StartCoroutine(SpawnCarRifai());
				}
				else
				{
					okSpawnCar(TempPosX, TempPosZ , TempNumeroCorsia);
				}

				
				TroppoVicini = 0;
				dist = 0;
			}
		}
	} 

	void okSpawnCar (float SpawnX, float SpawnZ, int TempNumeroCorsia)
	{

		if (respawna)
		{
			// For a SonoMoto player the upper speed becomes 4.5 on each spawn, overriding the 6.0
			// set by DistanzeMoto once this runs.
			if ( (Player.GetComponent("TrafficCarController") as TrafficCarController).SonoMoto ) maxVelo = 4.5f;
			
			velocita = Random.Range(minVelo, maxVelo);
			respawnato = true;
			respawna = false;
			
			//	FACCIO IL CANCELCAR --- al Manager traffic assegnando qui la posizione e la velocità
			GestTraffTuttAi.cancelCar( numinArr, SpawnX, SpawnZ, TempNumeroCorsia, velocita );
			
			
		}
	}

	
	IEnumerator SpawnCarRifai ()
	{
		
		yield return new WaitForSeconds(0.3f);
		// The retry goes ahead only while a recycle is still pending.
		if (respawna) { SpawnCar(numinArr); }
		
	}
	



	void sorpassa ()
	{
		StoSorpassando = false;
		Invoke ("levafrecciaF", 2.0f); 
	}

	void levafrecciaF ()
	{
		levafreccia = false;
	}


	/// <summary>
	/// Toggles luceFreccia every 0.3 s while levafreccia is true: odd counts show it and even
	/// counts hide it. Once levafreccia is false, the next call hides it and stops rescheduling.
	/// </summary>
	void accendiFreccia ()
	{
		if (levafreccia == true)
		{
			contaLampeggi++;
			Invoke ("accendiFreccia", 0.3f);
			if ( contaLampeggi%2 != 0 ) luceFreccia.SetActive(true);
			else luceFreccia.SetActive(false);
		}
		else luceFreccia.SetActive(false);
	}
	
	



	void FixedUpdate2 ()
	{







		// While Botto's 0.8 s stop is active, the car is held still and no recycling or steering
		// runs.
		if (!FattoBotto)
		{

				if (!respawna )
				{

					float zGiocatore = Player.position.z;
					float zAuto = transform.position.z;
				
					// A car more than minDistCancDiet (4 by default) behind the player, or more
					// than minDistCancAvan (45) ahead of it, is marked for recycling.
					if ( zGiocatore - zAuto > minDistCancDiet ) respawna = true;
					if ( zGiocatore - zAuto < -minDistCancAvan ) 
					{

						respawna = true;

					}

				
				
					if ( respawna || !respawnato ) //se poi passa minDistCancAvan o minDistCancDiet 
					{
						
						SpawnCar (numinArr);
						
					}


					else
					{
					
					// lancia un raggio
					RaycastHit hit;
					// Casts 2 units straight ahead along +z. An AI car found there, in a lane
					// below 4, starts an overtake: the car moves up one lane, blinks its light,
					// and blocks further overtakes until sorpassa runs 2 s later.
					if (Physics.Raycast(transform.position, new Vector3(0,0,1), out hit, 2.0f) && NumeroCorsia < 4 && !StoSorpassando)
					{
						
						if(hit.collider.gameObject.GetComponent("CalneRio_TrafficCarAi") != null)
						{

							// A new overtake replaces the last one's blinking and its pending switch-off.
							CancelInvoke("accendiFreccia"); CancelInvoke("levafrecciaF");
							levafreccia = true; accendiFreccia();
							NumeroCorsia = NumeroCorsia + 1;
							if (NumeroCorsia > 4) NumeroCorsia = 4; // sicurezza
							StoSorpassando = true;
							Invoke ("sorpassa", 2.0f);
						}
					}

					else if (Physics.Raycast(transform.position, new Vector3(0,0,1), out hit, 2.0f) && NumeroCorsia >= 4)
					{
						
						if(hit.collider.gameObject.GetComponent("CalneRio_TrafficCarAi") != null)
						{
							
							// Lane 4 has no lane above it, so the car matches the z speed of the
							// car ahead while still centring on its own lane.
							MaccDavant = hit.collider.gameObject.GetComponent("Rigidbody") as Rigidbody;
							
							corsiaV = 1.25f - 0.5f * NumeroCorsia;
							thisCharactContr.velocity = new Vector3 ( (corsiaV - transform.position.x) / 2.3f, 0, MaccDavant.velocity.z);
						}
					}
					
					else
					{
						corsiaV = 1.25f - 0.5f * NumeroCorsia;
						// Steers x toward the lane centre at 1/2.3 of the remaining offset per
						// second. Example: at x 0.2 heading for lane 2 (x 0.25), the x velocity is
						// about 0.022.
						thisCharactContr.velocity = new Vector3 ( (corsiaV - transform.position.x) / 2.3f, 0, velocita);
						
					}

					}
				}

		}
		else thisCharactContr.velocity = Vector3.zero;

	}


}
