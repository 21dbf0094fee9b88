/*
 * Sets a GUIText's font size and scales it once on start, multiplying the y scale by width/height;
 * on 1920×1080, a y of 0.1 becomes about 0.178.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextScale : MonoBehaviour 
{
	public Vector2 desiredSize = new Vector2(0.1f, 0.1f);
	
	private GUIText text;
	private Transform thisTransform;
	private float adjust;
	public int TextSize = 25;

	
	void Start () 
	{
		text = GetComponent<GUIText>();
		thisTransform = transform;
		SetSize();
	}

	void Update () 
	{}

	void SetSize() 
	{
		adjust = (float)Screen.width / Screen.height;
		text.fontSize = TextSize;
		thisTransform.localScale = new  Vector3(desiredSize.x, adjust * desiredSize.y, 1f);
	}	
}
