/*
 * Builds an endless road by recycling a fixed set of level pieces and roadside obstacles ahead of
 * the player. Start instantiates preloadLevelParts pieces and obstaclesPreloadCount obstacle pairs
 * spaced by distanceInterval. A repeating FixedUpdate2 then runs every 0.4 s and moves any piece
 * or obstacle the player has passed to the far end, tracked by nextDistance and nextDistanceObst.
 * Each obstacle in Obstac has a twin in ObstacSp at the mirrored x, and reStart lays out the
 * existing objects again from the start point without creating new ones.
 */
using UnityEngine;

public class CalnerioGestoreCar : MonoBehaviour {


	public float PosX;
	public Transform Player;
	public Transform levelPart;
	public Transform levelStartPoint;
	public BoxCollider col;
	public Transform [] Obstacles;
	public float minDistObst;
	public float maxDistObst;

	public int preloadLevelParts = 6;
	public float distanceInterval = 3.0f;
	public int obstaclesPreloadCount;
	public int NumDistObstac = 7; 
	public int NumDistLevel = 4; 

	private float nextDistance;
	private float nextDistanceObst;
	private Vector3 newObstaclePos;
	private Transform[] Obstac;
	private Transform[] level;

	private Transform[] ObstacSp;

	public Texture[] textureSt;
	

	void Start () 
	{
		level = new Transform[preloadLevelParts];
		Obstac = new Transform [obstaclesPreloadCount];
		ObstacSp = new Transform[obstaclesPreloadCount];
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent("Transform") as Transform;
		InvokeRepeating("FixedUpdate2", 0.1f, 0.4f);

		LoadLevel();
		LoadObstacle();
	}

	public void reStart () 
	{
	
		nextDistanceObst = 0;
		nextDistance = 0;
		for (int i = 0; i < preloadLevelParts; i++)
		{
			nextDistance += distanceInterval;
			
			level[i].position = new Vector3(levelStartPoint.position.x, levelStartPoint.position.y, levelStartPoint.position.z + nextDistance);
			
		}

		for (int i = 0; i < obstaclesPreloadCount; i++)
		{
			nextDistanceObst += distanceInterval;
			
			// A range from 0.3 to 0.3 always returns 0.3, so each restarted obstacle sits 0.3 of
			// an interval past its slot.
			float PosZ = Random.Range(0.3f, 0.3f);

			int temp1 = Random.Range(0,2);
			int latoCaso = Random.Range(0,20);
			// Odd draws, half of the values 0 to 19, put the obstacle on the positive side between
			// 1.8 and 2.2; even draws put it on the negative side near -2.
			if (latoCaso % 2 == 1) PosX = Random.Range(1.8f, 2.2f);
			else PosX = Random.Range(-1.8f, -2.2f);
			
			Obstac [i].position = new Vector3(PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst);
			ObstacSp [i].position = new Vector3(-PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst);

		}


	
	}

	void FixedUpdate2 () 
	{
		for (int i = 0; i < level.Length; i++)
		{
			// A piece is recycled once the player is distanceInterval * preloadLevelParts /
			// NumDistLevel past it. With the defaults that is 3 * 6 / 4 = 4.5, computed in float
			// because distanceInterval is a float.
			if (Player.position.z > level[i].position.z + distanceInterval * preloadLevelParts/NumDistLevel)
			{
				level[i].position = new Vector3(levelStartPoint.position.x, levelStartPoint.position.y, levelStartPoint.position.z + nextDistance);
				// Past z 15, the recycled piece's third child gets one of the first three
				// textures, so textureSt needs at least three entries.
				if (Player.position.z > 15.0f)
				{
					int numTexture = Random.Range(0,3);
					level[i].GetChild(2).renderer.material.mainTexture = textureSt[numTexture];
				}
				nextDistance += distanceInterval;
			}
			
		}
		for (int i = 0; i < Obstac.Length; i++)
		{

			// Obstacles use NumDistObstac instead: 3 * 6 / 7, about 2.57 with the defaults.
			if (Player.position.z > Obstac[i].position.z + distanceInterval * preloadLevelParts/NumDistObstac)
			{
				
				float PosZ = Random.Range(-0.6f, 0.1f);

				int temp1 = Random.Range(0,2);

				int latoCaso = Random.Range(0,20);
				if (latoCaso % 2 == 1) PosX = Random.Range(1.8f, 2.2f);
				else PosX = Random.Range(-1.8f, -2.2f);

				// The main obstacle is replaced by a random prefab from the first five Obstacles
				// entries, while its ObstacSp twin is only moved, so the pair can end up as
				// different prefabs.
				Destroy ( Obstac [i].gameObject );

				Obstac [i] = Instantiate (Obstacles [Random.Range(0,5)], new Vector3(PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst), Quaternion.identity) as Transform;  


				Obstac [i].position = new Vector3(PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst);
				ObstacSp [i].position = new Vector3(-PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst);
				nextDistanceObst += distanceInterval;
				
			}
			
		}

	}


	void LoadLevel () 
	{
		
		nextDistance = 0;
		for (int i = 0; i < preloadLevelParts; i++)
		{
			
			nextDistance += distanceInterval;
			// With the defaults the pieces sit at 3, 6, and so on up to 18 past the start point,
			// and nextDistance ends at 18.
			level[i] = Instantiate(levelPart, new Vector3(levelStartPoint.position.x, levelStartPoint.position.y, levelStartPoint.position.z + nextDistance), Quaternion.identity) as Transform;
			
		}
		
	}

	void LoadObstacle () 
	{

		nextDistanceObst = 0;
		for (int i = 0; i < obstaclesPreloadCount; i++)
		{
	
			nextDistanceObst += distanceInterval;
		
			float PosZ = Random.Range(-0.6f, 0.1f);

			// Initial obstacles draw only from the first two prefabs, and each twin uses the same
			// prefab at the mirrored x.
			int numOstacolo = Random.Range(0,2);
			int latoCaso = Random.Range(0,20);
			if (latoCaso % 2 == 1) PosX = Random.Range(1.8f, 2.2f);
			else PosX = Random.Range(-1.8f, -2.2f);
		

			Obstac [i] = Instantiate ( Obstacles [numOstacolo], new Vector3(PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst), Quaternion.identity ) as Transform; 
			ObstacSp [i] = Instantiate ( Obstacles [numOstacolo], new Vector3(-PosX, levelStartPoint.position.y, levelStartPoint.position.z + distanceInterval * PosZ + nextDistanceObst), Quaternion.identity ) as Transform; 
			
	
		}
	}

}
