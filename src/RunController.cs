using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

//game UI
[Serializable]
public class ui
{
	/// <summary>
	/// Serializable so each group appears as one foldout in the Inspector.
	/// </summary>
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
