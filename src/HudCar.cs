/*
 * Runs the in-game HUD. It handles the music, pause and camera buttons by touch, slides the combo
 * indicator in and out, and draws the pause menu in OnGUI. Start finds the ad, result, leaderboard
 * and player objects by tag. It also lays out the menu from the screen size and, for the car, sets
 * up linear fog. Pausing sets Time.timeScale to 0, mutes AudioListener, shows the player's nero
 * object and hides the banner, and Resume undoes all of these. CamDiv switches between two camera
 * views, and the settings for each view differ between car and motorbike.
 */
using UnityEngine;

public class HudCar : MonoBehaviour {
	
	private MostraPubblicita pubbl;
	
	private GestoreRisultato gestRisul;

	private GestLeadAchiev GestLeadAchiv;


	public GUITexture textureComboX;
	
	public GUITexture note;
	
	public Texture noteon;
	
	public GUITexture Pause;
	
	public GUITexture CamerTst;
	
	public Texture noteoff;
	
	public GUIText textComboX;
	
	public float posizioneX;
	public float posizioneTestX;
	
	public MusicaSottofondo musicGest;
	
	/// <summary>
	/// True while the combo indicator is sliding; spostaOff clears it 0.5 s after the latest
	/// vediComboX or NonvediComboX call.
	/// </summary>
	private bool sposta;
	
	private bool musicaMuta;
	
	private bool PausaOn;
	
	/// <summary>
	/// Current x positions of the combo texture and text, read back after each slide step so the
	/// next step starts from there.
	/// </summary>
	private float doveX;
	private float doveTestX;
	
	
	/// <summary>
	/// Pause menu layout in pixels, taken from Screen at Start. Buttons are 20% of the width,
	/// placed at 40% x, and 10% of the height tall, with tops every 15% of the height from 10% to
	/// 85%. Example: 1280x720 gives 256x72 buttons at x 512, with the first top at y 72.
	/// </summary>
	private float xPulsanti;
	private float larghPulsanti;
	private float altezPulsanti;
	
	private float yResume;
	private float yControl;
	private float yGarage;
	private float yLeaderb;
	private float yAchiev;
	private float yExit;
	
	
	private GameObject nero;
	
	public GUIText BtnResume;
	
	public GUIText BtnControll;
	
	public GUIText BtnGarage;
	
	public GUIText BtnLeadreb;
	public GUIText BtnAchievm;
	
	public GUIText BtnExit;
	
	private GameObject cameraIst;
	
	private TrafficCarController playercn;
	
	private Camera cameraComp;
	
	private CameraSeguiDoppiaMod camContrMio;
	
	private Transform sterzo;
	
	private bool CamDiv;
	
	/// <summary>
	/// One debounce shared by the note, Pause and CamerTst buttons. Any of them sets it and it is
	/// cleared 0.4 s later, so a touch lasting several frames triggers only once.
	/// </summary>
	private bool cambioVolumeatt;
	
	
	
	void Awake () {
		
		
		// The steering-wheel transform, which the car camera toggle moves between two local
		// positions.
		sterzo=GameObject.FindGameObjectWithTag("sterzoX2da").GetComponent("Transform") as Transform;
		
		
	}
	
	
	void Start () {
		
		pubbl=GameObject.FindGameObjectWithTag("pubblic").GetComponent("MostraPubblicita") as MostraPubblicita;
		gestRisul=GameObject.FindGameObjectWithTag("GestorRisulta").GetComponent("GestoreRisultato") as GestoreRisultato;
		GestLeadAchiv=GameObject.FindGameObjectWithTag("GestoreLeadAchiev").GetComponent("GestLeadAchiev") as GestLeadAchiev;
		
		// AudioListener.volume is global and pausing sets it to 0. The Garage button loads scene 0
		// while still paused, so without this reset the next scene would start muted.
		AudioListener.volume=1f;
		
		playercn=GameObject.FindGameObjectWithTag("Player").GetComponent("TrafficCarController") as TrafficCarController;
		
		cameraIst=GameObject.FindGameObjectWithTag("MainCamera");
		
		cameraComp=cameraIst.GetComponent("Camera") as Camera;
		
		camContrMio=cameraIst.GetComponent("CameraSeguiDoppiaMod") as CameraSeguiDoppiaMod;
		
		BtnResume.text=string.Empty;
		
		BtnControll.text=string.Empty;
	
		BtnGarage.text=string.Empty;
		
		BtnLeadreb.text=string.Empty;
		BtnAchievm.text=string.Empty;
		
		BtnExit.text=string.Empty;
		
		sposta = false;
		doveX = textureComboX.transform.localPosition.x;
		doveTestX = textComboX.transform.localPosition.x;
		xPulsanti=Screen.width*0.4f;
		larghPulsanti=Screen.width*0.2f;
		altezPulsanti=Screen.height*0.1f;
		
		yResume=Screen.height*0.1f;
		yControl=Screen.height*0.25f;
		yGarage=Screen.height*0.4f;
		yLeaderb=Screen.height*0.55f;
		yAchiev=Screen.height*0.7f;
		yExit=Screen.height*0.85f;
		
		// The player's dimming object, shown while the game is paused.
		nero=playercn.nero;
		
		// The motorbike attaches its own camera and leaves the fog untouched. The car sets the fog
		// colour here and linear fog below, using the same values the camera toggle restores.
		if (playercn.SonoMoto) { camContrMio.attaccaMOTO (); }
		else { RenderSettings.fogColor = new Color (0.282f,0.325f,0.435f,1f); }
		
		if (!playercn.SonoMoto) {
			
			RenderSettings.fog = true;
			RenderSettings.fogMode = FogMode.Linear;
			RenderSettings.fogDensity = 0.9f;
			RenderSettings.fogStartDistance = 2.4f;
			RenderSettings.fogEndDistance = 13.11f;
			
		}
	}
	
	private void cambioVolumattOff () {
		
		cambioVolumeatt=false;
	}
	
	private void  PausaOff () {
		PausaOn=false;
	}
	
	/// <summary>
	/// Unity calls this both when focus is lost and when it returns, and focusStatus is not
	/// checked, so either event pauses the game. It is skipped while gestRisul is null or
	/// GestoreRisultato has set nonPausaOnFocus for an interstitial.
	/// </summary>
	private void  OnApplicationFocus (bool focusStatus ) {
		
		if (gestRisul!=null && !gestRisul.nonPausaOnFocus) { 
			
		pubbl.bannerLead.HideBanner();
		
		Time.timeScale=0;
			
		PausaOn=true;
				
			if (nero!=null) {
			nero.SetActive(true);
			}
		AudioListener.volume=0;
		
		
		
		} 
	}
	
	/// <summary>
	/// With Time.timeScale at 0, FixedUpdate is not called. So while the game is paused, these
	/// touch checks and the combo slide stop, and only the OnGUI menu responds.
	/// </summary>
	void FixedUpdate () {
		
		if (Input.GetKeyDown (KeyCode.Escape) && !PausaOn) {
			
			pubbl.bannerLead.HideBanner();
			
			Time.timeScale=0;
			
			PausaOn=true;
				
			if (nero!=null) {
			nero.SetActive(true);
			}
			AudioListener.volume=0;
		} 

				// With one touch only touch 0 is tested; with two or more, touches 0 and 1 are
				// tested and any further fingers are ignored.
				if (Input.touchCount > 0){
					
					if (Input.touchCount==1) {
					
					
	//TOCCO TOCCATO//TOCCO TOCCATO//TOCCO TOCCATO//TOCCO TOCCATO//TOCCO TOCCATO//TOCCO TOCCATO


		if (note.HitTest(Input.GetTouch(0).position) && !cambioVolumeatt) {
						
						if (!musicaMuta) {
							
							note.texture=noteoff;
							musicaMuta=true;
							musicGest.canzone.volume=0;
							
							}
						else {
							
							note.texture=noteon;
							musicaMuta=false;
							musicGest.canzone.volume=0.4f;
						}
						
						cambioVolumeatt=true;
						
						Invoke("cambioVolumattOff",0.4f);		
		}			
		
		
		
		// A pause needs the shared debounce to be clear and the game not already paused.
		if (Pause.HitTest(Input.GetTouch(0).position) && !cambioVolumeatt && !PausaOn) {
						
			
			
			pubbl.bannerLead.HideBanner();
			
			Time.timeScale=0;
			
			PausaOn=true;
			
			nero.SetActive(true);
				
			AudioListener.volume=0;
						
						cambioVolumeatt=true;
						
						Invoke("cambioVolumattOff",0.4f);		
		}	
		
		
		
		// For the car, the first tap switches to exponential fog, moves the steering wheel, and
		// sets pitch 12.9 and field of view 37.6. The second tap restores linear fog, the earlier
		// wheel position, pitch 20.29 and field of view 30.
		if (CamerTst.HitTest(Input.GetTouch(0).position) && !cambioVolumeatt) {
			
			
			if (!playercn.SonoMoto) {
			if (!CamDiv) {
				
				CamDiv=true;
				
				RenderSettings.fogMode = FogMode.Exponential;
				RenderSettings.fogDensity = 0.19f;
				
				sterzo.localPosition=new Vector3(-0.1834443f,-0.1021267f,0.5243748f);
				
				camContrMio.attaccaAutoSogg();
				
				cameraIst.transform.localEulerAngles=new Vector3(12.9f,0,0);
				
				
				
				cameraComp.fieldOfView=37.6f;
				
			
			}else {
				
				CamDiv=false;
				
				camContrMio.attaccaAutoNorm ();
		
				cameraIst.transform.localEulerAngles=new Vector3(20.29f,0,0);
				
				cameraComp.fieldOfView=30;
				
				RenderSettings.fogMode = FogMode.Linear;
				RenderSettings.fogDensity = 0.9f;
				RenderSettings.fogStartDistance = 2.4f;
				RenderSettings.fogEndDistance = 13.11f;
				
				
				sterzo.localPosition=new Vector3(-0.1807437f,-0.1052203f,0.6719516f);
			}
				cambioVolumeatt=true;
						
				Invoke("cambioVolumattOff",0.4f);
			}
			else {
				
				// The motorbike uses the same CamDiv flag. It calls attaccaMotNormal with pitch
				// 21.9 on the first tap and attaccaMotSogget with pitch 15.9 on the second, and
				// never changes the field of view or fog.
				if (!CamDiv) {
				
				CamDiv=true;
				
				camContrMio.attaccaMotNormal ();
		
				cameraIst.transform.localEulerAngles=new Vector3(21.9f,0,0);
				
				}
				else {
					
					CamDiv=false;
				
					camContrMio.attaccaMotSogget ();
		
					cameraIst.transform.localEulerAngles=new Vector3(15.9f,0,0);
					
				}
				cambioVolumeatt=true;
						
				Invoke("cambioVolumattOff",0.4f);
				
				
			}
		}	
			

// DUEFINGER// DUEFINGER// DUEFINGER// DUEFINGER// DUEFINGER// DUEFINGER// DUEFINGER
						
					} else {
						
						// Either of the first two touches counts. The inner debounce check still
						// allows at most one action per 0.4 s for each button press.
						if (note.HitTest(Input.GetTouch(0).position) || note.HitTest(Input.GetTouch(1).position)) {
						
						if (!cambioVolumeatt) {
						
							if (!musicaMuta) {
							
								note.texture=noteoff;
								musicaMuta=true;
								musicGest.canzone.volume=0;
							
								}
							else {
							
								note.texture=noteon;
								musicaMuta=false;
								musicGest.canzone.volume=0.4f;
								}
						
							cambioVolumeatt=true;
						
							Invoke("cambioVolumattOff",0.4f);		
						}
					}		
					
				if (Pause.HitTest(Input.GetTouch(0).position) || Pause.HitTest(Input.GetTouch(1).position)){
						
						if (!cambioVolumeatt && !PausaOn) {
						
						
						
						pubbl.bannerLead.HideBanner();
						
						Time.timeScale=0;
			
						PausaOn=true;
			
						nero.SetActive(true);
				
						AudioListener.volume=0;
						
									cambioVolumeatt=true;
						
									Invoke("cambioVolumattOff",0.4f);		
						}
					}	
		
		
		
		// The same camera toggle as in the one-touch branch, triggered by either finger, with
		// identical values for car and motorbike.
		if (CamerTst.HitTest(Input.GetTouch(0).position) || CamerTst.HitTest(Input.GetTouch(1).position)){
			
			if (!cambioVolumeatt) { 
				
				if (!playercn.SonoMoto) {
					
				if (!CamDiv) {
				
						CamDiv=true;
				
						sterzo.localPosition=new Vector3(-0.1834443f,-0.1021267f,0.5243748f);
				
				RenderSettings.fogMode = FogMode.Exponential;
				RenderSettings.fogDensity = 0.19f;
				
				camContrMio.attaccaAutoSogg();
				
				cameraIst.transform.localEulerAngles=new Vector3(12.9f,0,0);
				
				
				
				cameraComp.fieldOfView=37.6f;
				
			
				}else {
				
					CamDiv=false;
					
					camContrMio.attaccaAutoNorm ();
		
					cameraIst.transform.localEulerAngles=new Vector3(20.29f,0,0);
				
					cameraComp.fieldOfView=30;
					
					sterzo.localPosition=new Vector3(-0.1807437f,-0.1052203f,0.6719516f);
					
					RenderSettings.fogMode = FogMode.Linear;
				RenderSettings.fogDensity = 0.9f;
				RenderSettings.fogStartDistance = 2.4f;
				RenderSettings.fogEndDistance = 13.11f;
				
				
				}
				cambioVolumeatt=true;
						
				Invoke("cambioVolumattOff",0.4f);
				}
				else {
				
				if (!CamDiv) {
				
				CamDiv=true;
				
				camContrMio.attaccaMotNormal ();
		
				cameraIst.transform.localEulerAngles=new Vector3(21.9f,0,0);
				
				}
				else {
					
					CamDiv=false;
				cameraIst.transform.localEulerAngles=new Vector3(15.9f,0,0);
					camContrMio.attaccaMotSogget ();
		
					
				}
				cambioVolumeatt=true;
						
				Invoke("cambioVolumattOff",0.4f);
				
				}
			}
		}	
						
					}
			
			}
			
	
		// Each step covers deltaTime*20 of the remaining gap, which is 40% when the fixed step is
		// 0.02 s. Example: going from -0.17 toward 0.08, the gap of 0.25 shrinks to 0.15, so the
		// first step lands at -0.07. After 0.5 s the remaining gap is negligible.
		if (sposta) {
			textureComboX.transform.localPosition = new Vector3(doveX + (posizioneX - doveX) * Time.deltaTime * 20, textureComboX.transform.localPosition.y, textureComboX.transform.localPosition.z);
			textComboX.transform.localPosition = new Vector3(doveTestX + (posizioneTestX - doveTestX) * Time.deltaTime * 20, textComboX.transform.localPosition.y, textComboX.transform.localPosition.z);



			doveX=	textureComboX.transform.localPosition.x;
			doveTestX=textComboX.transform.localPosition.x;

		}
	}
	
	/// <summary>
	/// Sends the texture to x 0.08 and the text to 0.02. Cancelling and re-invoking spostaOff keeps
	/// the slide running for 0.5 s after the latest call.
	/// </summary>
	public void vediComboX () {
		
		posizioneX=0.08f;
		
		CancelInvoke("spostaOff");
		sposta=true;
		Invoke ("spostaOff",0.5f);
		
		
		posizioneTestX=0.02f;
		
		CancelInvoke("spostaOff");
		sposta=true;
		Invoke ("spostaOff",0.5f);
	}
	
	/// <summary>
	/// Sends the texture to x -0.17 and the text to -0.32 with the same 0.5 s slide window.
	/// </summary>
	public void NonvediComboX () {
		
		posizioneX=-0.17f;
		sposta=true;
		
		CancelInvoke("spostaOff");
		Invoke ("spostaOff",0.5f);
		
		posizioneTestX=-0.32f;
		sposta=true;
		
		CancelInvoke("spostaOff");
		Invoke ("spostaOff",0.5f);

	}
	
	private void spostaOff () {
		
		sposta=false;
		
	}
	

	private void ApriLeaderb () {
		
		GestLeadAchiv.vediLeaderb ();
		
	}
	
	
	/// <summary>
	/// OnGUI keeps running when Time.timeScale is 0, so this menu works while the game is paused.
	/// The buttons have empty labels; the visible words come from the GUIText fields, which are
	/// filled only while paused.
	/// </summary>
	private void OnGUI () {
		
		if (PausaOn) {
			GUI.backgroundColor=new Color(1f,1f,1f,0.7f);
			BtnResume.text="Resume";
			
			BtnControll.text="Control";
	
			BtnGarage.text="Garage";
			
			BtnLeadreb.text="Leaderboard";
			
			BtnAchievm.text="Achievement";
			
			BtnExit.text="Exit";
			
			if (GUI.Button(new Rect(xPulsanti,yResume,larghPulsanti,altezPulsanti),string.Empty)) {
				
				Time.timeScale=1f;
				nero.SetActive(false);
				pubbl.LevaPubblicitaLead();
				
				BtnResume.text=string.Empty;
				
				BtnControll.text=string.Empty;
	
				BtnGarage.text=string.Empty;
				
				BtnLeadreb.text=string.Empty;
				
				BtnAchievm.text=string.Empty;
				
				BtnExit.text=string.Empty;
				
				PausaOn=false;
				AudioListener.volume=1f;
				
			}
			
			// Switches the control type and leaves the game paused.
			if (GUI.Button(new Rect(xPulsanti,yControl,larghPulsanti,altezPulsanti),string.Empty)) {
			
				playercn.switchTipoContr();
				
			}
			
			// Time.timeScale persists across scene loads, so it is set back to 1 before loading
			// scene 0.
			if (GUI.Button(new Rect(xPulsanti,yGarage,larghPulsanti,altezPulsanti),string.Empty)) {
				
				
				Time.timeScale=1f;

				Application.LoadLevel(0);

				 
				
			}
			
			
			// When not connected, connect is started and vediLeaderb is still called straight away
			// in the same click.
			if(GUI.Button(new Rect(xPulsanti,yLeaderb,larghPulsanti,altezPulsanti),string.Empty)){
							
				 if( GooglePlayConnection.state!= GPConnectionState.STATE_CONNECTED  ) {
					 SA_Singleton<GooglePlayConnection>.instance.connect();
				}
				GestLeadAchiv.vediLeaderb();
				 
				 
			}
			
			
			if(GUI.Button(new Rect(xPulsanti,yAchiev,larghPulsanti,altezPulsanti),string.Empty)){
				
				if( GooglePlayConnection.state!= GPConnectionState.STATE_CONNECTED  ) {
					 SA_Singleton<GooglePlayConnection>.instance.connect();
				}
				GestLeadAchiv.vediAchiev();
				 
			}
			
			 if(GUI.Button(new Rect(xPulsanti,yExit,larghPulsanti,altezPulsanti),string.Empty)){
				 Application.Quit();
			}
		}
		
	}
	
	
	
	
	
}
