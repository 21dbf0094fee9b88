/*
 * Drives the main menu. It shows the saved money, and on each Update it checks the menu buttons in
 * a fixed order. Depending on the button, it loads a scene, opens a share sheet, or opens Google
 * Play sign-in, leaderboards or achievements through GestLeadAchiev. Awake reads the money and a
 * motorbike counter from PlayerPrefs. It also enables every button except JoyInvite after 0.6 s
 * through attivaJoyLeadAchiev. nonCambiato works as a shared lock: the first tapped button sets
 * it, which blocks later checks in the same frame and any taps in the next 0.3 s until
 * nonCambiatoRit clears it.
 */
using UnityEngine;


public class GestoreSceltaQuadro : MonoBehaviour {
	
	private int soldiInCassa;
	
	public Texture2D shareTexture;
	
	public GUIText soldi;
	

	
	/// <summary>
	/// Counts taps on the Moto button across sessions under the "ultimeMoto" key.
	/// </summary>
	private int ultimeMoto;
	
	private bool nonCambiato;
	
	public Ago_joystickC noLim;
	public Ago_joystickC DueMinut;
	public Ago_joystickC Moto;
	public Ago_joystickC Garag;
	
	public Ago_joystickC googl;
	public Ago_joystickC Leaderb;
	public Ago_joystickC Achievem;
	
	public Ago_joystickC AntiStress;
	
	
	public Ago_joystickC JoyInvite;
	
	private GestLeadAchiev gestAchiev;
	
	public AudioSource nextA;
	public AudioSource errore;
	
	
	
	void Awake () {
		
		// PlayerPrefs.GetInt returns 0 when a key has never been saved, so a first launch starts
		// with 0$ and a motorbike counter of 0.
		soldiInCassa=PlayerPrefs.GetInt("soldiInCassa");
		gestAchiev=GameObject.FindGameObjectWithTag("GestoreLeadAchiev").GetComponent("GestLeadAchiev") as GestLeadAchiev;
		Invoke("attivaJoyLeadAchiev",0.6f);
		ultimeMoto=PlayerPrefs.GetInt("ultimeMoto");
	}
	
	
	private void attivaJoyLeadAchiev ()  {
		
		Leaderb.enabled=true;
		Achievem.enabled=true;
		
		noLim.enabled=true;
		DueMinut.enabled=true;
		Moto.enabled=true;
		Garag.enabled=true;
		
		googl.enabled=true;
		Leaderb.enabled=true;
		Achievem.enabled=true;
		AntiStress.enabled=true;
		
	}
	/// <summary>
	/// Saves right away so the new amount survives a scene load. A negative quanto lowers the
	/// balance, and nothing stops it going below zero.
	/// </summary>
	public void regalosoldi (int quanto) {
		
		soldiInCassa=soldiInCassa+quanto;
		PlayerPrefs.SetInt("soldiInCassa",soldiInCassa);

		
	}
	
	/// <summary>
	/// Releases the lock set by any button and sets the money text back to black.
	/// </summary>
	private void nonCambiatoRit () {
		nonCambiato=false;
		
		soldi.color=Color.black;
	}
	

	
	// Update is called once per frame
	void Update () {
		
		// Redrawn every frame, so a change made by regalosoldi shows on the next frame.
		soldi.text=soldiInCassa.ToString()+"$";
		
		if (noLim.tapCount>0 && !nonCambiato) {
			
			nextA.Play();
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			Application.LoadLevel(2);
		}
		
		if (JoyInvite.tapCount>0 && !nonCambiato) {
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			AndroidSocialGate.StartShareIntent("INVITE YOUR FRIENDS TO JOIN A CHALLENGE!!","DOWNLOAD and race whit us! https://play.google.com/store/apps/details?id=com.JalriNia.TRAFFICSURF",shareTexture,string.Empty);
		}
		
		if (DueMinut.tapCount>0 && !nonCambiato) {
			
			nextA.Play();
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			Application.LoadLevel(3);
		}
		
		if (Moto.tapCount>0 && !nonCambiato) {
			
			nextA.Play();
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			// The counter is saved before the branch. The first tap (0 to 1) loads scene 4, and
			// every later tap (2 and up) opens the store page instead.
			ultimeMoto=ultimeMoto+1;
			
			PlayerPrefs.SetInt("ultimeMoto",ultimeMoto);
			
			if (ultimeMoto<2) {
				
				Application.LoadLevel(4);
			}else {
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.JalriNia.TRAFFICbike");
				
			}
			
				
			}
		
		if (AntiStress.tapCount>0 && !nonCambiato) {
			
			nextA.Play();
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			Application.LoadLevel(5);
			
		}

		
		if (Garag.tapCount>0 && !nonCambiato) {
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			Application.LoadLevel(0);
		}
		
		if (googl.tapCount>0 && !nonCambiato) {
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			gestAchiev.connetti();
		}
		
		if (Achievem.tapCount>0 && !nonCambiato) {
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			// When not connected the tap only starts sign-in.
			if (GooglePlayConnection.state!=GPConnectionState.STATE_CONNECTED) {
				
				gestAchiev.connetti();
				
			}else {
				
				gestAchiev.vediAchiev();
			}
		}
		
		if (Leaderb.tapCount>0 && !nonCambiato) {
			
			nonCambiato=true;
			
			Invoke("nonCambiatoRit",0.3f);
			
			if (GooglePlayConnection.state!=GPConnectionState.STATE_CONNECTED) {
				
				gestAchiev.connetti();
				
			}else {
			
				gestAchiev.vediLeaderb();
			}
		}
		
	}
}
