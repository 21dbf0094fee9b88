/*
 * Scales this object once on start, multiplying desiredScale.y by screen width/height; on a 4:3
 * screen, 0.5 becomes about 0.67.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextureScale : MonoBehaviour 
{
	public Vector2 desiredScale = new Vector2(1.0f, 0.5f);

	private Transform thisTransform;
	private float whRatio;

	void Start ()
	{
		thisTransform = transform;
		SetScale();
	}

	void Update () 
	{}
	
	void SetScale() 
	{
		whRatio = (float)Screen.width / Screen.height;
		thisTransform.localScale = new Vector3(desiredScale.x, whRatio * desiredScale.y, 1f); 
	}	
}
