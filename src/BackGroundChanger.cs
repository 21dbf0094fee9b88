/*
 * Drifts the camera background toward a random colour that is re-picked 3 seconds after start and
 * every 10 seconds after that, but only while the Player's RunController is playing and not over.
 */
using UnityEngine;
public class BackGroundChanger : MonoBehaviour {
	public Color startColor;
	private Color newColor;
	private float time;
	private RunController playerController;
	
	void Start () {
		playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<RunController>();
		camera.backgroundColor = startColor;
		newColor = startColor;
		InvokeRepeating("ChangeColor", 3, 10);
	}
	void Update()
	{	
		if (camera.backgroundColor != newColor && !playerController.gameOver && playerController.play){
			// The blend factor keeps growing, so each Lerp from the current colour takes a larger
			// share of the gap; it resets to 0 once the colour matches or play stops.
			time += 0.001f * Time.deltaTime;
			camera.backgroundColor = Color.Lerp(camera.backgroundColor, newColor, time);	
		}
		else{
			time= 0;		
		}
	}
	
	
	private Color GenerateRandomColor()
	{
		var color = new Color(Random.value, Random.value, Random.value, 1.0f);
		return color;
	}
	
	private void ChangeColor()
	{
		newColor = GenerateRandomColor();
	}
}
