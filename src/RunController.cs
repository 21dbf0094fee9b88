/*
 * Runs a tap-to-play endless runner. The first touch starts the music and movement, later touches
 * jump, and any collision or trigger ends the run. Movement, gravity and landing are computed by
 * hand each frame. The score is the distance from the start x, and the best score persists in
 * PlayerPrefs. Four obstacle instances are recycled: the one left behind is moved to a random gap
 * ahead of the last one placed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

//game UI
[Serializable]
public class ui
{
	public GUIText ScoreUI;
	public GUIText newRecordUI;
	public GUIText startHintUI;
	public GUITexture restrartButton;
	public GUITexture exitButton;
	public AudioClip clickSound;
}

//obstacle positions
[Serializable]
public class positions
{
	public Vector2 min;
	public Vector2 max;
}

//game sounds
[Serializable]
public class Sound
{
	public AudioSource BackgroundMusicPlayer;
	public AudioSource SFXPlayer;

	public AudioClip backGroundMusic;
	public AudioClip clickSound;
}
		
//obstacles settings
[Serializable]
public class obstacles
{
	public Transform obstaclePrefab;
	public positions Positions;
	[HideInInspector]
	public List <Transform> preloadedObstacles = new List<Transform> ();
	[HideInInspector]
	public List <Transform> passedObstacles = new List<Transform> ();
}

//the anti-stress runner
public class RunController : MonoBehaviour
{
	public ui UI;
	public Sound sound;
	public obstacles Obstacles;
	public float runSpeed = 5f;
	public float jumpSpeed = 8f;

	public bool play, gameOver;

	//the runner's Rigidbody is kinematic, so it moves and falls by itself
	private const float gravity = 20f;
	private float startX, startY;
	private float verticalSpeed;
	private bool jumping;
	private float score, bestScore;
	/// <summary>
	/// Holds the x of the most recently placed obstacle; each placement adds a gap to it, so
	/// obstacles stay in increasing x order.
	/// </summary>
	private float nextObstacleX;

	void Start ()
	{
		UI.startHintUI.text = "Tap to start";
		UI.ScoreUI.text = "0";
		UI.newRecordUI.text = string.Empty;
		bestScore = PlayerPrefs.GetFloat("BestScore");
		UI.restrartButton.gameObject.SetActive(false);
		UI.exitButton.gameObject.SetActive(false);

		startX = nextObstacleX = transform.position.x;
		startY = transform.position.y;
		for (int i = 0; i < 4; i++)
			Obstacles.preloadedObstacles.Add(PlaceAhead(Instantiate(Obstacles.obstaclePrefab) as Transform));
	}

	//x: the gap to the obstacle before, y: the height
	Transform PlaceAhead (Transform obstacle)
	{
		// For example, from 100 with a gap range of 4 to 8, the next obstacle lands between 104
		// and 108.
		nextObstacleX += Random.Range(Obstacles.Positions.min.x, Obstacles.Positions.max.x);
		obstacle.position = new Vector3(nextObstacleX, startY + Random.Range(Obstacles.Positions.min.y, Obstacles.Positions.max.y), transform.position.z);
		return obstacle;
	}

	void Update ()
	{
		bool tap = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;

		if (gameOver)
		{
			if (tap && UI.restrartButton.HitTest(Input.GetTouch(0).position)) { Click(); Application.LoadLevel(5); }
			if (tap && UI.exitButton.HitTest(Input.GetTouch(0).position)) { Click(); Application.LoadLevel(1); }
			return;
		}

		if (!play)
		{
			if (tap)
			{
				play = true;
				UI.startHintUI.text = string.Empty;
				sound.BackgroundMusicPlayer.clip = sound.backGroundMusic;
				sound.BackgroundMusicPlayer.Play();
			}
			return;
		}

		if (tap && !jumping)
		{
			jumping = true;
			verticalSpeed = jumpSpeed;
		}

		Vector3 pos = transform.position;
		pos.x += runSpeed * Time.deltaTime;
		if (jumping)
		{
			// Speed drops before the move, so with jumpSpeed 8 and gravity 20 the peak comes after
			// about 0.4 s, at roughly 1.6 units.
			verticalSpeed -= gravity * Time.deltaTime;
			pos.y += verticalSpeed * Time.deltaTime;
			if (pos.y <= startY)
			{
				// startY is the only ground; landing snaps back to it and frees the next jump.
				pos.y = startY;
				jumping = false;
			}
		}
		transform.position = pos;

		score = pos.x - startX;
		UI.ScoreUI.text = score.ToString("0");

		//an obstacle left behind is passed, then placed ahead again
		if (Obstacles.preloadedObstacles[0].position.x < pos.x - 5f)
		{
			// Only the front is checked, which works because obstacles stay in x order; at most
			// one is recycled per frame.
			Obstacles.passedObstacles.Add(Obstacles.preloadedObstacles[0]);
			Obstacles.preloadedObstacles.RemoveAt(0);
		}
		if (Obstacles.passedObstacles.Count > 0)
		{
			// Appending keeps the preloaded list sorted by x.
			Obstacles.preloadedObstacles.Add(PlaceAhead(Obstacles.passedObstacles[0]));
			Obstacles.passedObstacles.RemoveAt(0);
		}
	}

	void OnCollisionEnter (Collision collision) { GameOver(); }

	void OnTriggerEnter (Collider other) { GameOver(); }

	void GameOver ()
	{
		// Ignores hits before the first tap and any after the first hit, so the sound and the
		// record save happen once per run.
		if (!play || gameOver) return;
		gameOver = true;
		sound.SFXPlayer.Play();
		UI.ScoreUI.text = "Score: " + score.ToString("0");
		if (score > bestScore)
		{
			bestScore = score;
			PlayerPrefs.SetFloat("BestScore", bestScore);
			UI.newRecordUI.text = "New record: " + bestScore.ToString("0");
		}
		UI.restrartButton.gameObject.SetActive(true);
		UI.exitButton.gameObject.SetActive(true);
	}

	void Click ()
	{
		sound.SFXPlayer.clip = sound.clickSound;
		sound.SFXPlayer.Play();
	}
}
