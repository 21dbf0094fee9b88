/*
 * Spawns quantecar traffic cars, each from a different prefab, and replaces a car in its slot when
 * that car's AI asks. numeroPref records the prefab index each slot uses, with 100 marking a free
 * slot, and trovaNumeroUnic draws a random index that no slot holds. level keeps the spawned
 * objects in slot order, so slot j's car is told j and later passes it back to cancelCar. In
 * Awake, unless GiocoMoto is set, the saved attualeCar choice activates one Giocatore object.
 */
using UnityEngine;
using System.Collections.Generic; // serve per usare la LIST


public class Ago_GestTrafficoTutteAi : MonoBehaviour {
	

	public List <GameObject> TutteCarPrefab;
	public int [] numeroPref;
	public List <Object> level;
	public int quantecar;
	private GameObject[] gamObjCar;

	public List <GameObject> Giocatore;
	public int attualeCar;

	public bool GiocoMoto;


	//func trovanumero privati LOCALE
	private int trovato;
	private bool giausato;
	private int conteggioDiv;



	void Awake ()
	{
		if (GiocoMoto == false)
		{	
			attualeCar = PlayerPrefs.GetInt("attualeCar");
			Giocatore[attualeCar].SetActive(true);	
		}
		
	}
	
	void Start () 
	{
		
		numeroPref = new int [quantecar];
		for (int i = 0; i < quantecar; i++) numeroPref [i] = 100; 
		
		SpawnTutteCar();
		
		
	}


	// function trovanumero
	
	int trovaNumeroUnic ()
	{
		
		
		giausato = true;
		// Redraws until the index differs from every entry of numeroPref, so TutteCarPrefab needs
		// more prefabs than quantecar for this loop to finish.
		while (giausato == true)
		{    
			
			trovato = Random.Range(0, TutteCarPrefab.Count);
			conteggioDiv = 0; 
			
			
			for ( int j = 0; j < quantecar; j++) 
			{

				if (numeroPref [j] != trovato ) conteggioDiv = conteggioDiv + 1;
				if (conteggioDiv >= quantecar) giausato = false; 
				
			}
			
			
		}
		
		return trovato;
		
		
	}
	
	
	//func per acquisire macchine
	
	public GameObject[] cercaPosti ()
	{
		
		gamObjCar = new GameObject[quantecar];
		
		for ( int k = 0; k < level.Count ; k++ )
		{
			
			
			// Copies level into a fresh array sized quantecar, so level must not hold more entries
			// than quantecar.
			gamObjCar[k] = level[k] as GameObject;
			
		}
		
		
		return gamObjCar;
		
	}


//func spawnT

	public void SpawnTutteCar () 
	{
		
		for ( int j = 0; j < quantecar ; j++ )
		{
			
			numeroPref[j] = trovaNumeroUnic();
			
			level.Add (Instantiate(TutteCarPrefab[numeroPref [j]], new Vector3(0, 0, -5), Quaternion.identity)); 
			
			(level[j] as GameObject).GetComponent<CalneRio_TrafficCarAi> ().numinArr = j;
			
		}
		
	}




	public void cancelCar (int numCanc, float spawnX, float spawnZ, int numCorsia, float velocita)
	{
		
		Destroy(level[numCanc]);

		addCar (numCanc, spawnX, spawnZ, numCorsia, velocita );
	}
	

	public void addCar (int numCanc, float spawnX, float spawnZ, int numCorsia, float velocita)
	{
		
		// The slot's old prefab is free again, so only the other slots' prefabs are excluded.
		numeroPref[numCanc] = 100;
		numeroPref[numCanc] = trovaNumeroUnic();
		
		// Overwrites the slot's entry instead of appending, so index numCanc keeps naming the same
		// slot.
		level[numCanc] = Instantiate(TutteCarPrefab[numeroPref [numCanc]], new Vector3(spawnX, 0.1f, spawnZ), Quaternion.identity );
		(level[numCanc] as GameObject).GetComponent<CalneRio_TrafficCarAi> ().numinArr = numCanc;
		(level[numCanc] as GameObject).GetComponent<CalneRio_TrafficCarAi> ().NumeroCorsia = numCorsia;
		(level[numCanc] as GameObject).GetComponent<CalneRio_TrafficCarAi> ().velocita = velocita;
		
		
		
		
	}




	// Update is called once per frame
	void Update () 
	{
		
		
	}



}
