/*
 * Drives the player vehicle, a car or a motorbike when SonoMoto is set, by writing steering AccX
 * and forward speed AccZ straight into the Rigidbody velocity on each physics step, using one of
 * three control schemes. Start finds scene objects by tag and loads records, the control type and
 * per-car tuning from PlayerPrefs. Trigger passes of AiCar objects above speed 6.5 build a combo,
 * which azzeraCombo adds to Score once 1.5 s pass without a new pass. A hit or leaving the road
 * band runs Botto or Botto2Minuti, which spawn a ragdoll and use Invoke to schedule CalcolaPunti
 * or an automatic restart. FattoBotto and finitoTempo switch FixedUpdate between driving and the
 * wreck slide, and RinizioMatch or the timed restart clears them again.
 */
using UnityEngine;
using System.Collections;

public class TrafficCarController : MonoBehaviour {

	/// <summary>
	/// scalaGyro scales Input.acceleration.x in control type 0 and scalaSterzAn scales the stick x
	/// in type 1; VeloCambX is the per-second rate at which AccX eases toward either target.
	/// </summary>
	public float scalaGyro=4.5f;
	public float scalaSterzAn=2f;
	public float VeloCambX=3.5f;

	private AudioSource audioSgom;	
	public ParticleSystem ParticleFumDX;
	public ParticleSystem ParticleSkdDX;
	public ParticleSystem ParticleFumSX;
	public ParticleSystem ParticleSkdSX;



	public float minSpeed=2.5f;
	public float maxSpeed=3.5f;
	/// <summary>
	/// Above this speed Score grows by 10 per second and a hit on an AiCar wrecks the car. It also
	/// scales steering: at velocita 8, which is 2*AltaVelocita, MaxSterz is twice MaxSterzBkup.
	/// </summary>
	public float AltaVelocita=4f;

	private GestLeadAchiev GestLeadAchiv;
	
	private float TmpAccX;
	private float TmpAccZ;
	private float TmpDiff;
	private float pedale;
	private float diff;
	private float TmpposX;
	private float posXDelta;
	private float TmpDeltaX;
	/// <summary>
	/// Forward speed, read from the Rigidbody z velocity on each driving step; the HUD shows it
	/// times 20.
	/// </summary>
	public float velocita;
	private float AccellFreno;
	public float ScalaSterzSuVelo;
	private float speed;
	/// <summary>
	/// Throttle and brake strengths; for cars Start multiplies them by the selected car's factors
	/// and upgrade level.
	/// </summary>
	public float QuantoAccell=18f;
	public float QuantoFreno=18f;
	private Rigidbody thisRigidbody;
	public float gravity=3f;
	private float defaultGravity;
	public Ago_joystickC GyroAccel;
	public Ago_joystickC GyroFreno;
	public Ago_joystickC SterzoAn;
	public Ago_joystickC GyroAccelAn;
	public Ago_joystickC GyroFrenoAn;
	public Ago_joystickC NoGyroSx;
	public Ago_joystickC NoGyroDx;
	public Transform  CarMesh;

	/// <summary>
	/// Throttle adds speed only below MaxVelo, and braking acts only above MinVelo, which is also
	/// the floor for AccZ.
	/// </summary>
	public float MaxVelo=7.4f;
	public float MinVelo=1.4f;

	private float Score;
	private float ScoreCombo;
	private float PuntiCombo;
	private float Record;
	private float RecordSpeed;
	private float ScoreComboTot;
	private float lastCombTime;
	private int counterCombo;
	private int counterComboMatch;

	public float AccZ;
	public float AccX;
	/// <summary>
	/// piego scales the mesh roll from lateral motion and is negated for the motorbike; Impennata
	/// scales the mesh pitch, and on the motorbike it eases between 1.5 and 6.
	/// </summary>
	public float piego=250f;
	public float MaxSterz=1.9f;
	public float Impennata=1f;
	/// <summary>
	/// True from a wreck until a restart; while set, FixedUpdate runs only the slide branch and
	/// collisions and combos are ignored.
	/// </summary>
	private bool FattoBotto;
	public Rigidbody meshCarRig;
	public BoxCollider capsColl;
	public GUIText RecordUI;
	public GUIText ScoreUI;
	public GUIText ComboUI;
	public GUIText PuntiComboUI;
	public GUIText VelocUI;
	public GUIText VelocRecUI;
	public GameObject meshCarRigObj;
	private Vector3 meshCarRigPos;
	private Vector3 CarPos;
	public CalnerioGestoreCar gestoreCar;
	private Collision collisionR;
	
	/// <summary>
	/// Fraction of speed lost per second when coasting; also sets how fast speed drifts, up or
	/// down, during a gear change.
	/// </summary>
	public float ResistenzaAria;
	
	public bool SonoMoto;
	
	public int MrcAtt;
	public AudioSource Rombo;
	public AudioSource Vento;
	public AudioSource BottoAudio;
	public AudioSource Ventata;
	public AudioSource UrloMan;
	public int prova;
	private float restVec;
	private int MrcAttVec;
	private bool cambioAttivo;
	private bool cambioPiu;
	private bool frenataSg;
	
	
	/// <summary>
	/// Seconds cambioAttivo stays true after a gear change. Throttle and brake input is skipped for
	/// that time.
	/// </summary>
	public float tempoCambio=0.3f;
	private float VeloCambXFrec=1.4f;
	
	private GestoreRisultato GestorRisult;
	private GUITexture neroT;
	private int tipocontrollo;
	private GameObject sterzoX2d;
	public bool Modalit2Minut;
	/// <summary>
	/// Seconds left in the 2-minute mode, counted down once per second by timer.
	/// </summary>
	private int tempoRiman;
	/// <summary>
	/// Eight achievement flags stored with PlayerPrefsX; an index here is the one passed to
	/// SbloccaAchiev.
	/// </summary>
	private bool[] Achiev;
	private GUIText tempoRimanScr;
	public float maxVelocita;
	/// <summary>
	/// MaxSterz after tuning in Start. FixedUpdate rebuilds MaxSterz from it each step so the speed
	/// scaling does not compound.
	/// </summary>
	private float MaxSterzBkup;
	
	/// <summary>
	/// While either flag is set, the z velocity loses 15% per second.
	/// </summary>
	public bool stostrusciando;
	public bool stostrusciandoS;
	private bool HopresoAltraMacchina;
	
	private GameObject motociclista;
	
	public HudCar hudCarObj;
	/// <summary>
	/// Lets Botto run only once per wreck; it is cleared at the end of LevaNero, after the restart
	/// fade.
	/// </summary>
	private bool NonPossorifarebotto;
	
	public GameObject ragdoll;
	public Rigidbody cisei;
	private Object ragdollIst;
	public GameObject nero;
	private bool finitoTempo;
	
	void Awake() {
		// Found in Awake so Start can read its GUITexture before hiding it.
		nero=GameObject.FindGameObjectWithTag("nero");
	}



	/// <summary>
	/// Picks the gear from the integer part of velocita, two units per gear: velocita 5.3 gives
	/// prova 5 and gear 3, and 12 or more gives gear 7. It then sets the engine pitch.
	/// </summary>
	void sceltaMarcia(){
		
		bool marciaTrovata=false;
		prova=(int)velocita;
		if (prova<2){
			marciaTrovata=true;
			MrcAtt = 1;
		}
		if (prova<4&&marciaTrovata==false){
			marciaTrovata=true;
			MrcAtt = 2;
		}
		if (prova<6&&marciaTrovata==false){
			marciaTrovata=true;
			MrcAtt = 3;
		}
		if (prova<8&&marciaTrovata==false){
			marciaTrovata=true;
			MrcAtt = 4;
		}
		if (prova<10&&marciaTrovata==false){
			marciaTrovata=true;
			MrcAtt = 5;
		}
		if (prova<12&&marciaTrovata==false){
			marciaTrovata=true;
			MrcAtt = 6;
		}
		if (marciaTrovata==false){
			marciaTrovata=true;
			MrcAtt = 7;
		}
		
		// A gear change sets cambioAttivo until FineCambiomarcia runs, and cambioPiu chooses
		// whether speed drifts up or down meanwhile.
		if (MrcAttVec!=MrcAtt){
			Invoke("FineCambiomarcia",tempoCambio);
			cambioAttivo=true;
			if (MrcAtt>MrcAttVec){
				cambioPiu=true;
			} else{
				cambioPiu=false;
			}
		}
		float dir;
		if (MrcAtt!=7){
			// The pitch follows the position inside the gear's 2-unit band; MrcAtt/3 is integer
			// division. At 5.3 the target is 1.3*0.8+1.4+1 = 3.44, and restVec eases toward it at
			// 8 per second.
			dir=velocita%2f;
			dir=dir*0.8f+1.4f+MrcAtt/3;
			dir=restVec+(dir-restVec)*Time.deltaTime*8;
			restVec=dir;
			MrcAttVec=MrcAtt;
		}else{
			// In gear 7 the pitch rises linearly from 2.3 at speed 12, unsmoothed, while restVec
			// keeps its last value.
			dir=(velocita-12f)*0.8f+1.3f+MrcAtt/4;
			MrcAttVec=MrcAtt;
		}
		
		Rombo.pitch=dir;
		
	}
	
	void FineCambiomarcia(){
		cambioAttivo=false;
	}
	
	
	
	
	private void OnCollisionExit(Collision collision){
		// Clearing this restores full steering, which FixedUpdate cuts to a quarter while touching
		// another car.
		HopresoAltraMacchina=false;
	}
	
	void OnCollisionEnter(Collision collision) {
		
		if (FattoBotto==false){
			
			// The motorbike wrecks on any collision; the car wrecks only on an AiCar hit above
			// AltaVelocita, and a slower hit just marks contact.
			if (SonoMoto==true && NonPossorifarebotto==false){
				Botto();
				collisionR=collision;
				motociclista.SetActive(false);
			} else if (collision.gameObject.tag=="AiCar"){
				
				if (velocita>AltaVelocita){
				((collision.gameObject.GetComponent("CalneRio_TrafficCarAi") as CalneRio_TrafficCarAi)).Botto();
					if (Modalit2Minut==false){
						Botto();
					} else if (finitoTempo==false){
						Botto2Minuti();
					}
					collisionR=collision;
				} else {
					HopresoAltraMacchina=true;
				}
			}
			
	    }
	}
	
	/// <summary>
	/// Same wreck effects as Botto, but with no once-only lock and no scoring; it schedules a
	/// restart after 1.5 s so the timed run goes on.
	/// </summary>
	private void Botto2Minuti(){
		
		ComboUI.text="Combo: X0"+counterCombo.ToString("F0");
		Rombo.Stop();
		Vento.Stop();
		BottoAudio.volume=1f;
		BottoAudio.Play();
		UrloMan.Play();
		FattoBotto=true;
		capsColl.isTrigger=true;
		meshCarRig.isKinematic=false;
		ragdollIst=Instantiate(ragdoll, transform.position , Quaternion.identity);
		// The ragdoll's Hips body is launched forward at 7 times the car speed with a small upward
		// push, or 3 times for the motorbike.
		cisei=(GameObject.Find("Hips").GetComponent("Rigidbody") as Rigidbody);
		if (SonoMoto==false){
			cisei.velocity=new Vector3(0,1,velocita*7);
		}else{
			cisei.velocity=new Vector3(0,0,velocita*3);
		}
		Invoke("RinizioMatchDopBotto2Minut",1.5f);
	}
	
	/// <summary>
	/// The guard matters because FixedUpdate calls this on every step while the car is off the road
	/// band.
	/// </summary>
	private void Botto() {
		if (NonPossorifarebotto==false){
			NonPossorifarebotto=true;
			ComboUI.text="Combo: X0"+counterCombo.ToString("F0");
			Rombo.Stop();
			Vento.Stop();
			BottoAudio.volume=1f;
			BottoAudio.Play();
			UrloMan.Play();
			FattoBotto=true;
			// A trigger collider and a non-kinematic mesh body let the car mesh fall free while
			// the ragdoll flies.
			capsColl.isTrigger=true;
			meshCarRig.isKinematic=false;
			ragdollIst=Instantiate(ragdoll, transform.position , Quaternion.identity);
			cisei=(GameObject.Find("Hips").GetComponent("Rigidbody") as Rigidbody);
			cisei.velocity=new Vector3(0,0,velocita*7);
			Invoke("CalcolaPunti",1.5f);
		}
	}
	
	/// <summary>
	/// Disables all inputs, which LevaNero enables again, then scores the run in one of three
	/// branches: endless car, timed car or motorbike. Each branch submits leaderboards when
	/// connected, saves the record keys and adds money. For example, 12 combo passes and Score
	/// 1537.8 add 12*5 + 1537/10 = 60 + 153 = 213.
	/// </summary>
	private void CalcolaPunti(){
		
		GyroAccel.enabled=false;
		GyroFreno.enabled=false;
		SterzoAn.enabled=false;
		GyroAccelAn.enabled=false;
		GyroFrenoAn.enabled=false;
		NoGyroSx.enabled=false;
		NoGyroDx.enabled=false;
		if (Modalit2Minut==false && SonoMoto==false){
			
			
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {	
				GestLeadAchiv.MandaPuntegg((int)Score,0);
				// Max speed is sent on the same times-20 scale as the HUD.
				GestLeadAchiv.MandaPuntegg((int)(maxVelocita*20f),3);
			}
			
			int soldi=PlayerPrefs.GetInt("soldiInCassa");
			soldi+=counterComboMatch*5;
			
			
			if (Score>Record){
				PlayerPrefs.SetFloat("Record" , Score);
			}	
				
			if (maxVelocita>RecordSpeed){
				PlayerPrefs.SetFloat("RecordSpeed" , maxVelocita);
			}   
			
			soldi+=(int)Score/10;
			
			if (SonoMoto==false){
				PlayerPrefs.SetInt("soldiInCassa",soldi);
			} else{
				PlayerPrefs.SetInt("soldiInCassa",soldi/2);
			}
			
			// Shows the results, then zeroes the run totals so the next run starts clean.
			GestorRisult.MostraRisult(counterComboMatch,Score,ScoreComboTot);
			counterComboMatch=0;
			Score=0;
			ScoreCombo=0;
			ScoreComboTot=0;
		}
		
		
		
		if (Modalit2Minut==true && SonoMoto==false){
			
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {	
				GestLeadAchiv.MandaPuntegg((int)Score,1);
				GestLeadAchiv.MandaPuntegg((int)(maxVelocita*20f),3);
			}
			
			// Drops a pending timed restart so a wreck just before time runs out does not restart
			// the car.
			CancelInvoke("RinizioMatchDopBotto2Minut");
			
			int soldi=PlayerPrefs.GetInt("soldiInCassa");
			soldi+=counterComboMatch*5;
			if (Score>Record){
				PlayerPrefs.SetFloat("Record2Min" , Score);
			}	
				
			if (maxVelocita>RecordSpeed){
				PlayerPrefs.SetFloat("RecordSpeed" , maxVelocita);
			}
			
			soldi+=(int)Score/10;
			
			PlayerPrefs.SetInt("soldiInCassa",soldi);
			
			GestorRisult.MostraRisult(counterComboMatch,Score,ScoreComboTot);
			counterComboMatch=0;
			Score=0;
			ScoreCombo=0;
			ScoreComboTot=0;
		}
		
		if (SonoMoto==true){
			
			
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {	
				GestLeadAchiv.MandaPuntegg((int)Score,2);
				GestLeadAchiv.MandaPuntegg((int)(maxVelocita*20f),4);
			}
			
			int soldi=PlayerPrefs.GetInt("soldiInCassa");
			soldi+=counterComboMatch*5;
			
			
			if (Score>Record){
				PlayerPrefs.SetFloat("RecordMoto" , Score);
			}	
				
			if (maxVelocita>RecordSpeed){
				PlayerPrefs.SetFloat("RecordSpeedMoto" , maxVelocita);
			}   
			
			soldi+=(int)Score/10;
			
			PlayerPrefs.SetInt("soldiInCassa",soldi);
			
			
			GestorRisult.MostraRisult(counterComboMatch,Score,ScoreComboTot);
			counterComboMatch=0;
			Score=0;
			ScoreCombo=0;
			ScoreComboTot=0;
		}
	}
	

	/// <summary>
	/// Fades the overlay alpha from 1 down by 0.04 per step over 25 steps of at least 0.01 s, then
	/// enables inputs again and clears the wreck lock. The alpha goes back to 0.35 for the next
	/// time the overlay is shown.
	/// </summary>
	IEnumerator LevaNero() {
		for (int i=0;i<25;i++){
			
			neroT.color = new Color(0,0,0,1-(((float)i/100)*4));
			
			yield return new WaitForSeconds(0.01f); 
		}
		GyroAccel.enabled=true;
		GyroFreno.enabled=true;
		SterzoAn.enabled=true;
		GyroAccelAn.enabled=true;
		GyroFrenoAn.enabled=true;
		NoGyroSx.enabled=true;
		NoGyroDx.enabled=true;
		NonPossorifarebotto=false;
		nero.SetActive(false);
		neroT.color = new Color(0,0,0,0.35f);
	}
	
	/// <summary>
	/// Puts the car and mesh back at the positions saved in Start and restarts traffic. Records and
	/// the countdown are left alone.
	/// </summary>
	private void RinizioMatchDopBotto2Minut() {
		
		Destroy(ragdollIst);
		nero.SetActive(true);
		StartCoroutine("LevaNero");
		
		Rombo.Play();
		Vento.Play();
		meshCarRig.isKinematic=false;
		meshCarRig.velocity = Vector3.zero;
		thisRigidbody.velocity=Vector3.zero;
		transform.position = CarPos;
		meshCarRigObj.transform.localPosition=meshCarRigPos;
		capsColl.isTrigger=false;
		meshCarRig.isKinematic=true;
		FattoBotto=false;
		gestoreCar.reStart();
		thisRigidbody.velocity=new Vector3(0,0,1.4f);
	}
	
	/// <summary>
	/// Full restart: loads the record for the current mode again, starts the 2-minute countdown
	/// over at 120 and clears finitoTempo.
	/// </summary>
	public void RinizioMatch()  {
		
		
		if (SonoMoto==true){
			motociclista.SetActive(true);
		}
		
		Destroy(ragdollIst);
		nero.SetActive(true);
		StartCoroutine("LevaNero");
		
		Rombo.Play();
		Vento.Play();
		
		
		if (Modalit2Minut==false && SonoMoto==false){
			Record=PlayerPrefs.GetFloat("Record");
		}
		
		if (Modalit2Minut==true && SonoMoto==false){
			Record=PlayerPrefs.GetFloat("Record2Min");
			// Invoke is used here instead of a direct call to timer, so the first tick comes after
			// one second.
			tempoRiman=120;
			Invoke("timer",1);
		}
		
		if (SonoMoto==true){
			Record=PlayerPrefs.GetFloat("RecordMoto");
			RecordSpeed=PlayerPrefs.GetFloat("RecordSpeedMoto");
		} else{
			RecordSpeed=PlayerPrefs.GetFloat("RecordSpeed");
		}
		meshCarRig.isKinematic=false;
		meshCarRig.velocity = Vector3.zero;
		thisRigidbody.velocity=Vector3.zero;
		transform.position = CarPos;
		meshCarRigObj.transform.localPosition=meshCarRigPos;
		capsColl.isTrigger=false;
		meshCarRig.isKinematic=true;
		FattoBotto=false;
		gestoreCar.reStart();
		finitoTempo=false;
		thisRigidbody.velocity=new Vector3(0,0,1.4f);
	}
	
	/// <summary>
	/// Each pass in a chain is worth 10 times its position: three passes add 10+20+30 = 60. The
	/// whoosh volume is the speed difference times 0.075.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(FattoBotto==false && finitoTempo==false){
			if(other.tag=="AiCar") {
				
				if (velocita>6.5){
					Ventata.volume=(velocita-(other.gameObject.GetComponent("CalneRio_TrafficCarAi") as CalneRio_TrafficCarAi).velocita)*0.075f;
					Ventata.Play();
					
					// Cancelling and invoking again keeps the chain open 1.5 s after the latest
					// pass and the popup visible for 0.7 s.
					CancelInvoke("azzeraCombo");
					CancelInvoke("spegniComboImg");
					
					counterCombo=counterCombo+1;
					PuntiCombo=10*counterCombo;
					ScoreCombo=ScoreCombo+PuntiCombo;
					PuntiComboUI.enabled=true;
					PuntiComboUI.color = Color.red;
					hudCarObj.vediComboX();
					
					PuntiComboUI.text="+ "+PuntiCombo.ToString("F0");
					
					Invoke("azzeraCombo",1.5f);
					Invoke("spegniComboImg",0.7f);
				}
			} 
		}
	}
	
	
	
	private void time1(){
		Time.timeScale=1;
	}
	
	/// <summary>
	/// Closes a chain. It unlocks achievements by chain length (over 0, 4, 9 and 19) only while
	/// connected, adds the chain to counterComboMatch and banks its points. If a wreck comes first,
	/// the chain's points are dropped.
	/// </summary>
	private void azzeraCombo(){
		
		if (counterCombo>0 && Achiev[0]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			
			Achiev[0]=true;
			GestLeadAchiv.SbloccaAchiev(0);
		}
		
		if (counterCombo>4 && Achiev[3]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			
			Achiev[3]=true;
			GestLeadAchiv.SbloccaAchiev(3);
		}
		
		if (counterCombo>9 && Achiev[5]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			
			Achiev[5]=true;
			GestLeadAchiv.SbloccaAchiev(5);
		}
		
		if (counterCombo>9 && Achiev[5]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			
			Achiev[5]=true;
		}
		
		if (counterCombo>19 && Achiev[7]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			
			Achiev[7]=true;
			GestLeadAchiv.SbloccaAchiev(7);
		}
		
		
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {	
			PlayerPrefsX.SetBoolArray("Achiev",Achiev);
		}
		
		counterComboMatch=counterComboMatch+counterCombo;
		counterCombo=0;
		hudCarObj.NonvediComboX();
		
		
		
		if (FattoBotto==false){
			Score=Score+ScoreCombo;
			ScoreComboTot=ScoreComboTot+ScoreCombo;
		}
		ScoreCombo=0;
	}
	
	private void spegniComboImg(){
		PuntiComboUI.enabled=false;
	}
	
	public void switchTipoContr(){
		// Cycles through the control types 0, 1, 2 and back to 0; the new choice is saved.
		int nuovoTipo=tipocontrollo+1;
		if (nuovoTipo>2){
			nuovoTipo=0;
		}
		settipocontrollo(nuovoTipo);
		
	}
	
	/// <summary>
	/// Type 0 uses tilt with the GyroAccel/GyroFreno buttons, type 1 an on-screen stick with the
	/// sterzoX2d wheel, and type 2 left and right buttons. FixedUpdate reads the matching set; a
	/// value outside 0–2 matches no case.
	/// </summary>
	private void settipocontrollo(int tipo){
		
		tipocontrollo=tipo;

		PlayerPrefs.SetInt ("tipocontrollo" , tipo);
		
		switch (tipocontrollo){
			case 0:
					GyroAccel.gameObject.SetActive(true);
					GyroFreno.gameObject.SetActive(true);
					
					
					SterzoAn.gameObject.SetActive(false);
					GyroAccelAn.gameObject.SetActive(false);
					GyroFrenoAn.gameObject.SetActive(false);
					
					NoGyroSx.gameObject.SetActive(false);
					NoGyroDx.gameObject.SetActive(false);
					sterzoX2d.gameObject.SetActive(false);
					break;
			
			case 1:
					GyroAccel.gameObject.SetActive(false);
					GyroFreno.gameObject.SetActive(false);
				
					SterzoAn.gameObject.SetActive(true);
					GyroAccelAn.gameObject.SetActive(true);
					GyroFrenoAn.gameObject.SetActive(true);
				
					NoGyroSx.gameObject.SetActive(false);
					NoGyroDx.gameObject.SetActive(false);
				
					sterzoX2d.gameObject.SetActive(true);
					break;
			
			case 2:
					GyroAccel.gameObject.SetActive(false);
					GyroFreno.gameObject.SetActive(false);
				
					SterzoAn.gameObject.SetActive(false);
					GyroAccelAn.gameObject.SetActive(true);
					GyroFrenoAn.gameObject.SetActive(true);
				
					NoGyroSx.gameObject.SetActive(true);
					NoGyroDx.gameObject.SetActive(true);
				
					sterzoX2d.gameObject.SetActive(false);
					break;
			
		}
	}

	/// <summary>
	/// Runs every 10 s. Past z 90000 it moves the car back to z 0, keeping x, and restarts traffic.
	/// </summary>
	void controlloLimiteFine(){
		
		if (transform.position.z>90000){
			transform.position = new Vector3(transform.position.x, 0.1f, 0f);
			gestoreCar.reStart();
		}
		
	}
	
	/// <summary>
	/// Order matters here: sterzoX2d must be found before settipocontrollo, and nero, set in Awake,
	/// before neroT.
	/// </summary>
	void Start () {
		
		InvokeRepeating ("controlloLimiteFine",10,10);
				
		Achiev=new bool[8];
		GestLeadAchiv=(GameObject.FindGameObjectWithTag("GestoreLeadAchiev").GetComponent("GestLeadAchiev") as GestLeadAchiev);
		
		Achiev= PlayerPrefsX.GetBoolArray("Achiev");
		

		
		
		
		UrloMan=(GameObject.FindGameObjectWithTag("urloman").GetComponent("AudioSource") as AudioSource);
		if (SonoMoto==true){
			motociclista=GameObject.FindGameObjectWithTag("motocicl");
		}
		
		sterzoX2d=GameObject.FindGameObjectWithTag("sterzoX2da");
		
		tipocontrollo=PlayerPrefs.GetInt("tipocontrollo");

		settipocontrollo(tipocontrollo);
		
		AudioSource[] ArrayAudioSo =new AudioSource[4];
		ArrayAudioSo=GameObject.FindGameObjectWithTag("Player").GetComponents<AudioSource>();
		
		neroT = ( nero.GetComponent("GUITexture") as GUITexture );
		neroT.color = new Color(0,0,0,0.35f);
		nero.SetActive(false);
		
		// The AudioSources are taken by their component order on the Player object.
		Rombo=ArrayAudioSo[0];
		Vento=ArrayAudioSo[1];
		BottoAudio=ArrayAudioSo[2];
		Ventata=ArrayAudioSo[3];
		
		
		
		Rombo.volume=0.6f;	
		CarMesh=(GameObject.FindGameObjectWithTag("Player").GetComponent("Transform") as Transform);
		// capsColl is the second BoxCollider on the Player object.
		capsColl=CarMesh.GetComponents<BoxCollider>()[1];
		gestoreCar=(GameObject.FindGameObjectWithTag("AgoTrafficGest").GetComponent("CalnerioGestoreCar") as CalnerioGestoreCar);
		GestorRisult=(GameObject.FindGameObjectWithTag("GestorRisulta").GetComponent("GestoreRisultato") as GestoreRisultato);
		
		
		meshCarRigObj=GameObject.FindGameObjectWithTag("coupeNer");
		
		meshCarRig=(GameObject.FindGameObjectWithTag("coupeNer").GetComponent("Rigidbody") as Rigidbody);
		
		
		if (Modalit2Minut==false && SonoMoto==false){
			Record=PlayerPrefs.GetFloat("Record");
		}
		
		if (Modalit2Minut==true && SonoMoto==false){
			Record=PlayerPrefs.GetFloat("Record2Min");
		}
		
		if (SonoMoto==true){
			Record=PlayerPrefs.GetFloat("RecordMoto");
			RecordSpeed=PlayerPrefs.GetFloat("RecordSpeedMoto");
		} else{
			RecordSpeed=PlayerPrefs.GetFloat("RecordSpeed");
		}
		
		PuntiComboUI.enabled=false;
		speed = minSpeed;
		gameObject.tag = "Player";
		
		thisRigidbody = GetComponent<Rigidbody>();
		thisRigidbody.velocity=new Vector3(0,0,1.4f);
		
		meshCarRigPos=meshCarRigObj.transform.localPosition;
		
		
		CarPos=transform.position;
		
		if (SonoMoto==true){
			piego=piego*(-1f);
			Impennata=2;
			
		}
		
		Rombo.Play();
		
		
		// Per-car tuning: base factors are taken from arrays by the attualeCar index, then the
		// upgrade level adds level/15 of the result. With factor 1 and level 3, QuantoAccell
		// becomes 18 + 18*3/15 = 21.6.
		if (SonoMoto==false){
			int attuCar=PlayerPrefs.GetInt("attualeCar");
			float [] frenaV = PlayerPrefsX.GetFloatArray("frenataBase");
			float [] veloV = PlayerPrefsX.GetFloatArray("velocitaMaxBase");
			float [] manoV = PlayerPrefsX.GetFloatArray("manovrabilitaBase");
			int [] modifA = PlayerPrefsX.GetIntArray("modificheArr");
			
			
			QuantoFreno=QuantoFreno*frenaV[attuCar];
			QuantoAccell=QuantoAccell*veloV[attuCar];
			MaxSterz=MaxSterz*manoV[attuCar];
			
			QuantoFreno=QuantoFreno+((QuantoFreno*modifA[attuCar])/15f);
			QuantoAccell=QuantoAccell+((QuantoAccell*modifA[attuCar])/15f);
			MaxSterz=MaxSterz+((MaxSterz*modifA[attuCar])/15f);
			
		}
		
		
		if (Modalit2Minut==true){
			tempoRimanScr=(GameObject.FindGameObjectWithTag("timer").GetComponent("GUIText") as GUIText);
			tempoRiman=120;
			Invoke("timer",1);
		}
		
		// The backup is taken after tuning, then the speed-achievement poll starts.
		MaxSterzBkup=MaxSterz;
		ContrSblVeloAchiev();
		
		
		ParticleFumSX=(GameObject.FindGameObjectWithTag("SgommataFumSX").GetComponent("ParticleSystem") as ParticleSystem);
		ParticleSkdSX=(GameObject.FindGameObjectWithTag("SgommataSX").GetComponent("ParticleSystem") as ParticleSystem);
		
		ParticleFumDX=(GameObject.FindGameObjectWithTag("SgommataFumDX").GetComponent("ParticleSystem") as ParticleSystem);
		ParticleSkdDX=(GameObject.FindGameObjectWithTag("SgommataDX").GetComponent("ParticleSystem") as ParticleSystem);
		
		audioSgom=(GameObject.FindGameObjectWithTag("SuonoSgom").GetComponent("AudioSource") as AudioSource);
		
	}
	
	/// <summary>
	/// Reschedules itself each second; at zero it scores the run and sets finitoTempo, which
	/// freezes driving.
	/// </summary>
	private void timer(){
		tempoRiman--;
		if (tempoRiman>0){
			Invoke("timer",1);
		} else{
			
			CalcolaPunti();
			finitoTempo=true;
		}
	}
	
	/// <summary>
	/// Polls every 0.5 s while any of achievements 2, 4 or 6 is locked. The thresholds 8.95, 10.95
	/// and 14.95 show as 179, 219 and 299 on the HUD; once all three are set, polling stops.
	/// </summary>
	private void ContrSblVeloAchiev(){		
		
		if (Achiev[2]==false || Achiev[4]==false || Achiev[6]==false){
			
			if (maxVelocita>8.95 && Achiev[2]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
				Achiev[2]=true;
					GestLeadAchiv.SbloccaAchiev(2);
			}
			
			if (maxVelocita>10.95 && Achiev[4]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
				Achiev[4]=true;
					GestLeadAchiv.SbloccaAchiev(4);
			}
			
			if (maxVelocita>14.95 && Achiev[6]==false && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
				Achiev[6]=true;
					GestLeadAchiv.SbloccaAchiev(6);
			}			
			
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {	
				PlayerPrefsX.SetBoolArray("Achiev",Achiev);
			}
			
			Invoke("ContrSblVeloAchiev",0.5f);
			
		}
		
		
		
		
	}
	
	
	/// <summary>
	/// Button steering target: -4.9 for the left button, 4.9 for the right, 0 for neither or both.
	/// </summary>
	private float valFrec;	
	
	void FixedUpdate () {
		
		
		
		
		// Steering allowance grows linearly with speed from MaxSterzBkup at a standstill.
		MaxSterz=MaxSterzBkup+((MaxSterzBkup*velocita)/((AltaVelocita*2)));
		
		// Leaving the road band of |x| > 1.1 is a crash, chosen by mode as a traffic hit is; Botto
		// guards itself, Botto2Minuti does not, so FattoBotto keeps it to one call a crash.
		if (transform.position.x>1.1f || transform.position.x<-1.1f) {
			if (Modalit2Minut==false){
				Botto();
			} else if (FattoBotto==false && finitoTempo==false){
				Botto2Minuti();
			}
		}
		
		if (Modalit2Minut==true){
			tempoRimanScr.text=tempoRiman.ToString();
		}
		
		if (FattoBotto==false && finitoTempo==false){
			// maxVelocita is updated before velocita is read again, so it tracks the previous
			// step's speed.
			if (maxVelocita<velocita){
				maxVelocita=velocita;
			}
			
			
			velocita=thisRigidbody.velocity.z;
			Vento.volume=(velocita-6)*0.1f;
			Vento.pitch=velocita*0.1f;
			
			sceltaMarcia();
			
			if (velocita > AltaVelocita){
				Score=Score+10*Time.deltaTime;
			}
            
            // pedale ends the input block at -1 for throttle, +1 for brake or 0, since throttle
            // needs the brake button released.
            AccellFreno=0;
			pedale = 0f;
			
			switch (tipocontrollo){
				case 0:
				// Eases AccX a fraction deltaTime*VeloCambX toward the tilt target; at a 0.02 s
				// step that is 7% per step.
				AccX=TmpAccX+((Input.acceleration.x*scalaGyro)-TmpAccX)*Time.deltaTime*VeloCambX;
			
				if (cambioAttivo==false){
				if(SonoMoto==true){
					// On the motorbike, a tapCount above 1 raises Impennata and adds extra thrust
					// on top of the normal throttle term below.
					if(GyroAccel.tapCount>1 && GyroFreno.tapCount<1){
						Impennata=Impennata+(6-Impennata)*Time.deltaTime*0.5f;
						AccellFreno+=QuantoAccell/((velocita*velocita)*0.5f);
						
					} else {
						Impennata=Impennata+(1.5f-Impennata)*Time.deltaTime*0.5f;
					}
				}		
					
				if(GyroAccel.tapCount>0 && velocita<MaxVelo && GyroFreno.tapCount<1) {
					// Thrust falls with the square of speed: Q 18 at velocita 3 gives 18/9*1.5 = 3
					// per second. Braking subtracts Q/2, which is 9 per second.
					AccellFreno+=QuantoAccell/(velocita*velocita)*1.5f;
					pedale--;
				}
				if(GyroFreno.tapCount>0 && velocita>MinVelo) {
					AccellFreno-=(QuantoFreno)/(2);
					pedale++;
					frenataSg=true;
					
				} else{
					frenataSg=false;
		
				}	
				
				}
				break;
				
				case 1:
				
				AccX=TmpAccX+((SterzoAn.position.x*scalaSterzAn)-TmpAccX)*Time.deltaTime*VeloCambX;
				
				if (cambioAttivo==false){
					
					// The wheel image turns 60 degrees per unit of AccX.
					sterzoX2d.transform.localEulerAngles=new Vector3(sterzoX2d.transform.localEulerAngles.x,sterzoX2d.transform.localEulerAngles.y,AccX*60);
					
				if(SonoMoto==true){
					if(GyroAccelAn.tapCount>1 && GyroFrenoAn.tapCount<1){
						Impennata=Impennata+(6-Impennata)*Time.deltaTime*0.5f;
						AccellFreno+=QuantoAccell/((velocita*velocita)*0.5f);
						
					} else {
						Impennata=Impennata+(1.5f-Impennata)*Time.deltaTime*0.5f;
					}
				}		
					
				if(GyroAccelAn.tapCount>0 && velocita<MaxVelo && GyroFrenoAn.tapCount<1) {
					AccellFreno+=QuantoAccell/(velocita*velocita)*1.5f;
					pedale--;
				}
				
				if(GyroFrenoAn.tapCount>0 && velocita>MinVelo) {
					AccellFreno-=(QuantoFreno)/(2);
					pedale++;

					frenataSg=true;
					
				} else{
					frenataSg=false;
		
				}
				}
				
				break;
				
				case 2:
				// Releasing, or holding both buttons, eases back eight times faster than turning
				// in.
				if ((NoGyroSx.tapCount==0 && NoGyroDx.tapCount==0) || (NoGyroSx.tapCount>0 && NoGyroDx.tapCount>0) ){
					valFrec=0f;
					AccX=TmpAccX+((valFrec)-TmpAccX)*Time.deltaTime*8*VeloCambXFrec;
				} else {
					if (NoGyroSx.tapCount>0){
						valFrec=-4.9f;
					} else {
						valFrec= 4.9f;
					}
					AccX=TmpAccX+((valFrec)-TmpAccX)*Time.deltaTime*VeloCambXFrec;
				}
				
				if (cambioAttivo==false){
				if(SonoMoto==true){
					if(GyroAccelAn.tapCount>1 && GyroFrenoAn.tapCount<1){
						Impennata=Impennata+(6-Impennata)*Time.deltaTime*0.5f;
						AccellFreno+=QuantoAccell/((velocita*velocita)*0.5f);
						
					} else {
						Impennata=Impennata+(1.5f-Impennata)*Time.deltaTime*0.5f;
					}
				}	
					
				if(GyroAccelAn.tapCount>0 && velocita<MaxVelo && GyroFrenoAn.tapCount<1) {
					AccellFreno+=QuantoAccell/(velocita*velocita)*1.5f;
					pedale--;
				}
				
				if(GyroFrenoAn.tapCount>0 && velocita>MinVelo) {
					AccellFreno-=(QuantoFreno)/(2);
					pedale++;
					frenataSg=true;
					
				} else{
					frenataSg=false;
		
				}	
				}
				break;
				
			}
			
			if (SonoMoto==true){
				// The motorbike steers less, before the clamp to ±MaxSterz.
				AccX=AccX/1.15f;
			}
			
			if (AccX>MaxSterz){
				AccX=MaxSterz;
			} 
			
			if (AccX<-MaxSterz) {
				AccX=-MaxSterz;
			}
			
			// pedale is 0 only when neither throttle nor brake took effect; then the car coasts and
			// loses ResistenzaAria*velocita per second.
			if (pedale!=0){
				AccZ=velocita+AccellFreno*Time.deltaTime;
			} else {
				AccZ=velocita-(ResistenzaAria*Time.deltaTime*velocita);
			}
				
			//controllo cambio
			if (cambioAttivo==true){
				if (cambioPiu==true){
					AccZ=velocita+(ResistenzaAria*3*Time.deltaTime);
				} else{
					AccZ=velocita-(ResistenzaAria*3*Time.deltaTime);
				}
			}
			
			// This brake check runs only during a gear change, after the shift override, so holding
			// GyroFreno still slows the car then.
			if(cambioAttivo==true && GyroFreno.tapCount>0 && velocita>MinVelo) {
					AccellFreno-=(QuantoFreno)/(2);
					AccZ=velocita+AccellFreno*Time.deltaTime;
				} 
				
				// Speed never goes below MinVelo.
				if (AccZ<MinVelo){
					AccZ=MinVelo;
				}
			
			// The pitch offset eases to 3.5 when braking, -4 under throttle and 0 when coasting;
			// Impennata then multiplies it into the mesh tilt.
			if (pedale>0){
				diff=TmpDiff+(3.5f-TmpDiff)*Time.deltaTime*8f;
			}
			if (pedale<0){
				diff=TmpDiff+(-4f-TmpDiff)*Time.deltaTime*8f;
				
			}
			if (pedale==0){
				diff=TmpDiff+(0f-TmpDiff)*Time.deltaTime*6f;
			}
			
			TmpDiff=diff;
			TmpDeltaX=TmpDeltaX+(posXDelta-TmpDeltaX)*Time.deltaTime;
			
			
			// Yaw and roll come from the previous step's lateral motion; the 180 added to the yaw
			// turns the mesh to face forward.
			CarMesh.eulerAngles=new Vector3(-diff*Impennata,(posXDelta*300)+180,posXDelta*(-piego));
			
			
			//DERAPATE SUL POSTO
			
			if (frenataSg==false){
				int sommaPart=0;
				if (AccX<-1.4){
					ParticleSkdDX.Play();
					ParticleFumDX.Play();
					sommaPart++;
					audioSgom.volume=0.4f;
				} else {
					ParticleFumDX.Stop();
					ParticleSkdDX.Stop();
				}	
				
				if (AccX>1.4){
					ParticleFumSX.Play();
					ParticleSkdSX.Play();
					sommaPart++;
					audioSgom.volume=0.4f;
				} else {
					ParticleFumSX.Stop();
					ParticleSkdSX.Stop();
				}
				
				if (sommaPart==0){
					ParticleFumDX.Stop();
					ParticleSkdDX.Stop();
					ParticleFumSX.Stop();
					ParticleSkdSX.Stop();
					
					if (audioSgom.isPlaying==true){
						audioSgom.Stop();
					}
				} else{
					if (audioSgom.isPlaying==false){
						audioSgom.Play();
					}
				}
				
			} else {
				ParticleFumDX.Play();
				ParticleSkdDX.Play();
				ParticleFumSX.Play();
				ParticleSkdSX.Play();
				
				audioSgom.volume=0.85f;
				if (audioSgom.isPlaying==false){
					audioSgom.Play();
				}
				
			}
			
			TmpAccX=AccX;
			TmpAccZ=AccZ;
			
			RecordUI.text="Best :  "+Record.ToString("F0");
			
			VelocRecUI.text="MaxSpeed: "+(RecordSpeed*20).ToString("F0");
			
			ScoreUI.text="Score: "+Score.ToString("F0");
			VelocUI.text="Speed: "+((velocita*20)).ToString("F0");
			
			if (counterCombo>0){
				ComboUI.enabled=true;
				ComboUI.text="Combo: X"+counterCombo.ToString("F0");
			} else {
				ComboUI.enabled=false;
			}
			
			// Touching another car cuts steering to a quarter, after the HUD has been updated.
			if (HopresoAltraMacchina==true){
				AccX=AccX/4;
			}
			if (stostrusciando==false && stostrusciandoS==false){
				thisRigidbody.velocity=new Vector3(AccX , 0 , AccZ );
			} else{
				thisRigidbody.velocity=new Vector3(AccX , 0 , AccZ- (AccZ*0.15f *Time.deltaTime));
			}
			
			
			// Lateral motion is measured after the velocity is written, for use by the next step's
			// mesh angles.
			posXDelta=transform.position.x-TmpposX;
			TmpposX=transform.position.x;
		} else{
			frenataSg=false;
			ParticleFumDX.Stop();
			ParticleSkdDX.Stop();
			ParticleFumSX.Stop();
			ParticleSkdSX.Stop();
			if (audioSgom.isPlaying==true){
				audioSgom.Stop();
			}
			
			// In the wreck or time-up state the car slides back toward x 0 at 0.8 of its offset
			// per second, keeping the last forward speed.
			thisRigidbody.velocity=new Vector3(-transform.position.x*0.8f, 0 , velocita );
			TmpAccX=0;
			TmpAccZ=0;
		}
	}
}
