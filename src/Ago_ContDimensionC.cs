/*
 * Stores four floats, each written only by its matching public Tk setter; nothing in this class
 * reads them, and Start and Update are empty.
 */
using UnityEngine;

//Aggiungi solo a camera  scermata
public class Ago_ContDimensionC : MonoBehaviour 
{

public float XlarghC;
public float YaltezC;
public float XdpiC;
public float YdpiC;	

	void Start () 
	{

	}
		
	void Update () 
	{


	}

	public void TkXlarghC (float a)
	{

		XlarghC = a;
	}

	public void TkYaltezC (float a)
	{
		
		YaltezC = a;
	}

	public void TkXdpiC (float a)
	{
		
		XdpiC = a;
	}

	public void TkYdpiC (float a)
	{
		
		YdpiC = a;
	}

}
