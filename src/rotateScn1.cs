/*
 * Runs a car-selection screen. On first launch it seeds saved per-car stats, prices, ownership and
 * upgrade counts; on every launch it loads them, spawns the chosen car model and plays a logo
 * intro that enables the buttons. Each frame it redraws the prices and stat bars for the car on
 * show and reacts to taps to browse, upgrade, buy or start. Upgrades and purchases pass through a
 * yes/no confirmation held in conferma and azioneDaconferma. The lock flags nonCambiato and
 * AntiDoppiaCompera, cleared by delayed Invoke callbacks, stop one tap from acting over several
 * frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rotateScn1 : MonoBehaviour
{
	/// <summary>
	/// Menu buttons are read through tapCount. All of them are disabled while a confirmation is
	/// pending and enabled again when it closes.
	/// </summary>
	public Ago_joystickC Destr;
	public Ago_joystickC Sinistr;

	public Ago_joystickC Starter;
	public Ago_joystickC Modifica;

    public Ago_joystickC rubaSoldi;

    /// <summary>
    /// Yes/no buttons of the confirmation group. Both tapCount values are reset to zero whenever a
    /// confirmation closes.
    /// </summary>
    public Ago_joystickC tastoNO;
    public Ago_joystickC tastoSI;

    public GameObject logo;
    /// <summary>
    /// Full-screen black overlay, faded out at the end of EntrataLogo.
    /// </summary>
    public GUITexture Nero;

	/// <summary>
	/// Transforms spun each frame at the end of Update. Entry 0 is replaced with the car model on
	/// show each time one is spawned.
	/// </summary>
	public List<Transform> oggettiROT;
	/// <summary>
	/// Car prefabs in car-index order. Every per-car array below is indexed in parallel with this
	/// list.
	/// </summary>
	public List<GameObject> TutteCarPrefab;


	/// <summary>
	/// Index of the car on show. It is restored from the attualeCar key and saved there when
	/// Starter is tapped.
	/// </summary>
	public int attualeCar;


	/// <summary>
	/// Live instance of the car on show; it is destroyed and replaced while browsing.
	/// </summary>
	public Object car;

	/// <summary>
	/// Input lock. It is set when a tap is acted on and cleared by nonCambiatoRit, so a tap is not
	/// handled again on the frames that follow.
	/// </summary>
	bool nonCambiato;


	public AudioSource cambio;
	public AudioSource comprato;
	public AudioSource next; 
    public AudioSource errore;

	/// <summary>
	/// Player money, saved under soldiInCassa after every purchase.
	/// </summary>
	public int soldiInCassa;

    /// <summary>
    /// Ownership flag per car; only owned cars can be upgraded or started.
    /// </summary>
    public bool[] comprata;

    /// <summary>
    /// Eight achievement flags, written only during first-run seeding.
    /// </summary>
    public bool[] Achiev;

	/// <summary>
	/// Base stats per car, between 0.2 and 0.85 for the seeded cars, drawn as bar lengths.
	/// </summary>
	public float[] frenataBase;
	public float[] velocitaMaxBase;
	public float[] manovrabilitaBase;

	/// <summary>
	/// Upgrades bought per car, from 0 up to the cap of 5.
	/// </summary>
	public int[] modificheArr;

    public int[] costoMacchina;

	/// <summary>
	/// True once first-run seeding has been saved under primaPartita.
	/// </summary>
	public bool NonprimaPartita;

    /// <summary>
    /// An install that has first-run data but lacks this flag gets its car prices reseeded and is
    /// shown the present once.
    /// </summary>
    bool primaPartita3C;

	public GameObject lucchetto;
	public GameObject soldiModObj;

	public Ago_joystickC lucchettoJoy;

	public GUIText scrittaSoldiInCassa;
	public GUIText costoModif;

	public GUIText costoMacchin;

	public GUIText ScrittUpgradeCar;


	/// <summary>
	/// Stat bars rescaled each frame from the stats of the car on show.
	/// </summary>
	public Transform RettangFrenata;
	public Transform RettangAcceller;
	public Transform Rettangmanovra;

    bool  FinitoLogo;

    /// <summary>
    /// Set by Awake to make EntrataLogo show LittlePresent for 3 s; it is cleared once shown.
    /// </summary>
    bool appariSorpresa;
    public GameObject LittlePresent;

    /// <summary>
    /// Intro sequence: slides the logo in, enables the menu, hides the logo, optionally shows the
    /// present, then fades out the black overlay.
    /// </summary>
    IEnumerator EntrataLogo()
    {
        yield return new WaitForSeconds(0.3f);
        // 25 steps of 0.04 slide the logo 1 unit to the right. Each step waits at least one frame.
        for (int i = 0; i < 25; i++)
        {
            logo.transform.position = new Vector3(logo.transform.position.x + 0.04f, 0, 0);
            yield return new WaitForSeconds(0.01f);
            }
        
        yield return new WaitForSeconds(1f);
        // Parks the confirmation group at x -1, out of view, until Update moves it to the origin
        // for a confirmation.
        gruppoConferma.transform.position = new Vector3(-1f, 0, 0);

        // The menu buttons are switched on only after the logo has slid in; tastoSI and tastoNO
        // are not touched here.
        Destr.enabled = true;
        Sinistr.enabled = true;
        Starter.enabled = true;
        Modifica.enabled = true;
        rubaSoldi.enabled = true;
        lucchettoJoy.enabled = true;
       
        yield return new WaitForSeconds(0.8f);

        logo.SetActive(false);

        if (appariSorpresa)
        {
            LittlePresent.SetActive(true);
            appariSorpresa = false;
            yield return new WaitForSeconds(3f);
            LittlePresent.SetActive(false);
        }

        for (int i = 0; i < 25; i++)
        {
            // Alpha drops 0.04 per step, from 1 at i 0 to 0.04 at i 24.
            Nero.color = new Color(0, 0, 0, 1f - ((float)i / 100 * 4));
            yield return new WaitForSeconds(0.01f);
        }
        // Marks the intro as finished.
        FinitoLogo = true;

       
    }


	// Use this for initialization
	void Awake () {

        // primaPartita reads false on a fresh install, which sends control into the seeding branch
        // below.
        NonprimaPartita = PlayerPrefsX.GetBool("primaPartita");
        primaPartita3C = PlayerPrefsX.GetBool("primaPartita3C");
        if (!NonprimaPartita)
        {
            NonprimaPartita = true;

            primaPartita3C = true;

            soldiInCassa = 13000;

            // The arrays are sized by the prefab count, but indices 0 to 7 are written below, so
            // at least eight prefabs must be assigned or these writes throw
            // IndexOutOfRangeException.
            frenataBase = new float[TutteCarPrefab.Count];
            velocitaMaxBase = new float[TutteCarPrefab.Count];
            manovrabilitaBase = new float[TutteCarPrefab.Count];

            modificheArr = new int[TutteCarPrefab.Count];

            comprata = new bool[TutteCarPrefab.Count];

            costoMacchina = new int[TutteCarPrefab.Count];


            Achiev = new bool[8];

            Achiev[0] = false;
            Achiev[1] = false;
            Achiev[2] = false;
            Achiev[3] = false;
            Achiev[4] = false;
            Achiev[5] = false;
            Achiev[6] = false;
            Achiev[7] = false;


            modificheArr[0] = 0;
            modificheArr[1] = 0;
            modificheArr[2] = 0;
            modificheArr[3] = 0;
            modificheArr[4] = 0;
            modificheArr[5] = 0;
            modificheArr[6] = 0;
            modificheArr[7] = 0;

            // Prices rise with the index, from 5000 for car 0 up to 110000 for car 7.
            costoMacchina[0] = 5000;
            costoMacchina[1] = 6500;
            costoMacchina[2] = 8700;
            costoMacchina[3] = 15000;
            costoMacchina[4] = 19000;
            costoMacchina[5] = 24000;
            costoMacchina[6] = 40000;
            costoMacchina[7] = 110000;


            // Only car 0 starts owned, so a new player can start a run straight away.
            comprata[0] = true;
            comprata[1] = false;
            comprata[2] = false;
            comprata[3] = false;
            comprata[4] = false;
            comprata[5] = false;
            comprata[6] = false;
            comprata[7] = false;


            frenataBase[0] = 0.2f;
            velocitaMaxBase[0] = 0.3f;
            manovrabilitaBase[0] = 0.5f;

            frenataBase[1] = 0.35f;
            velocitaMaxBase[1] = 0.23f;
            manovrabilitaBase[1] = 0.55f;

            frenataBase[2] = 0.25f;
            velocitaMaxBase[2] = 0.38f;
            manovrabilitaBase[2] = 0.6f;

            frenataBase[3] = 0.38f;
            velocitaMaxBase[3] = 0.42f;
            manovrabilitaBase[3] = 0.68f;

            frenataBase[4] = 0.5f;
            velocitaMaxBase[4] = 0.6f;
            manovrabilitaBase[4] = 0.5f;

            frenataBase[5] = 0.6f;
            velocitaMaxBase[5] = 0.68f;
            manovrabilitaBase[5] = 0.73f;

            frenataBase[6] = 0.8f;
            velocitaMaxBase[6] = 0.85f;
            manovrabilitaBase[6] = 0.83f;

            frenataBase[7] = 0.6f;
            velocitaMaxBase[7] = 0.25f;
            manovrabilitaBase[7] = 0.35f;



            // Everything is saved here because Start reads these arrays back from PlayerPrefs, and
            // Awake runs before Start.
            PlayerPrefsX.SetFloatArray("frenataBase", frenataBase);
            PlayerPrefsX.SetFloatArray("velocitaMaxBase", velocitaMaxBase);
            PlayerPrefsX.SetFloatArray("manovrabilitaBase", manovrabilitaBase);


            PlayerPrefsX.SetIntArray("modificheArr", modificheArr);

            PlayerPrefsX.SetIntArray("costoMacchina", costoMacchina);

            PlayerPrefsX.SetBoolArray("comprata", comprata);



            PlayerPrefs.SetInt("soldiInCassa", soldiInCassa);
            // Setting both flags sends later launches to the else branch and skips the one-time
            // present.
            PlayerPrefsX.SetBool("primaPartita", true);
            PlayerPrefsX.SetBool("primaPartita3C", true);
            PlayerPrefsX.SetBoolArray("Achiev", Achiev);
        }
        else
        {
           
            // Runs once for saves made before primaPartita3C existed: it flags the present and
            // rewrites only the price table, keeping money, ownership and upgrades.
            if (!primaPartita3C)
            {

                appariSorpresa = true;

                primaPartita3C = true;
                PlayerPrefsX.SetBool("primaPartita3C", true);



                costoMacchina = new int[TutteCarPrefab.Count];


                costoMacchina[0] = 5000;
                costoMacchina[1] = 6500;
                costoMacchina[2] = 8700;
                costoMacchina[3] = 15000;
                costoMacchina[4] = 19000;
                costoMacchina[5] = 24000;
                costoMacchina[6] = 40000;
                costoMacchina[7] = 110000;

                PlayerPrefsX.SetIntArray("costoMacchina", costoMacchina);

            }

            // Money is loaded on every launch except the first, which uses the 13000 seeded above.
            soldiInCassa = PlayerPrefs.GetInt("soldiInCassa");
        }




        // Returns 0 when no car has been saved yet, so the first car is shown.
        attualeCar = PlayerPrefs.GetInt("attualeCar");




	}

    void appareSorpresa()
    {       
        

	}

	void Start () {

		// Restores full volume when this screen opens.
		AudioListener.volume = 1;


		frenataBase = new float[TutteCarPrefab.Count];
		velocitaMaxBase = new float[TutteCarPrefab.Count];
		manovrabilitaBase = new float[TutteCarPrefab.Count];

		modificheArr = new int[TutteCarPrefab.Count];

		// From here on, the arrays used are the ones loaded from PlayerPrefs; they replace the
		// ones just allocated.
		frenataBase = PlayerPrefsX.GetFloatArray ("frenataBase");
		velocitaMaxBase = PlayerPrefsX.GetFloatArray ("velocitaMaxBase");
		manovrabilitaBase = PlayerPrefsX.GetFloatArray ("manovrabilitaBase");


		modificheArr = PlayerPrefsX.GetIntArray ("modificheArr");

		costoMacchina = PlayerPrefsX.GetIntArray ("costoMacchina");

		comprata = PlayerPrefsX.GetBoolArray ("comprata");




		// Spawns the saved car at the origin and registers its transform as oggettiROT[0] so the
		// spin loop turns it.
		car = Instantiate (TutteCarPrefab [attualeCar], Vector3.zero, Quaternion.identity);
		oggettiROT [0] = (car as GameObject).transform;

        StartCoroutine("EntrataLogo");

		


	}

	/// <summary>
	/// Releases the input lock and resets the warning colours set by failed upgrade or buy
	/// attempts.
	/// </summary>
	void nonCambiatoRit(){
		nonCambiato = false;

        scrittaSoldiInCassa.color = Color.black;
        lucchettoJoy.guiTexture.color = Color.grey;

	}

    /// <summary>
    /// Releases the short lock that stops a yes or no tap from being handled twice.
    /// </summary>
    void AntiDoppiaComperaRit()
    {
        AntiDoppiaCompera = false;
    }



    #region confermaCompra
    /// <summary>
    /// conferma switches Update into dialog mode. azioneDaconferma is 1 for an upgrade, 2 for a
    /// purchase and 0 for none. permesseRicomprare lets the dialog accept input, and
    /// AntiDoppiaCompera blocks it for 0.1 s after a choice.
    /// </summary>
    bool conferma;
    int azioneDaconferma;
    bool AntiDoppiaCompera;
    bool permesseRicomprare;
    
    #endregion
    /// <summary>
    /// Confirmation dialog: at the origin while a choice is pending, and parked at x -1 otherwise.
    /// </summary>
    public GameObject gruppoConferma;

    /// <summary>
    /// Outside a confirmation, refreshes labels and bars and acts on at most one tap per frame,
    /// because each acting branch sets nonCambiato and every branch checks it. The model spin runs
    /// in both modes.
    /// </summary>
    void Update () {

        if (!conferma)
        {

            //Scrive Upgrades
            if (modificheArr[attualeCar] >= 5)
            {
                // At the cap of 5 upgrades, the price is hidden and the label changes.
                costoModif.text = string.Empty;
                ScrittUpgradeCar.text = "No Upgrade";
                soldiModObj.SetActive(false);


            }
            else
            {
                // The next upgrade costs (n+1)*400, so with 2 bought it shows 1200$.
                costoModif.text = ((modificheArr[attualeCar] + 1) * 400).ToString() + "$";
                ScrittUpgradeCar.text = "Upgrade Car";
                soldiModObj.SetActive(true);
            }

            //scrive se macchina è comprata

            if (!comprata[attualeCar])
            {
                // The padlock and the price are shown only for cars not yet bought.
                lucchetto.SetActive(true);

                costoMacchin.text = (costoMacchina[attualeCar]).ToString() + "$";

            }
            else
            {
                lucchetto.SetActive(false);
                costoMacchin.text = string.Empty;

            }

            // Bar length is base*(1+n/15)/3: car 0 braking 0.2 with 5 upgrades gives 0.2667/3,
            // about 0.089.
            float grandezzaRettang = (frenataBase[attualeCar] + (frenataBase[attualeCar] * (modificheArr[attualeCar] / 15f))) / 3;

            RettangFrenata.localScale = new Vector3(0.01f + grandezzaRettang, RettangFrenata.localScale.y, RettangFrenata.localScale.z);
            // Moving the centre by half the length keeps the bar's left end near x 0.3 as it
            // grows. The extra 0.01 keeps a zero stat visible.
            RettangFrenata.localPosition = new Vector3(0.3f + (grandezzaRettang / 2), RettangFrenata.localPosition.y, RettangFrenata.localPosition.z);


            grandezzaRettang = (velocitaMaxBase[attualeCar] + (velocitaMaxBase[attualeCar] * (modificheArr[attualeCar] / 15f))) / 3;

            RettangAcceller.localScale = new Vector3(0.01f + grandezzaRettang, RettangAcceller.localScale.y, RettangAcceller.localScale.z);
            RettangAcceller.localPosition = new Vector3(0.3f + (grandezzaRettang / 2), RettangAcceller.localPosition.y, RettangAcceller.localPosition.z);


            grandezzaRettang = (manovrabilitaBase[attualeCar] + (manovrabilitaBase[attualeCar] * (modificheArr[attualeCar] / 15f))) / 3;

            Rettangmanovra.localScale = new Vector3(0.01f + grandezzaRettang, Rettangmanovra.localScale.y, Rettangmanovra.localScale.z);
            Rettangmanovra.localPosition = new Vector3(0.3f + (grandezzaRettang / 2), Rettangmanovra.localPosition.y, Rettangmanovra.localPosition.z);



            scrittaSoldiInCassa.text = soldiInCassa.ToString() + "$";


            #region mandaIndietro/avanti auto

            // Browsing right stops at the last prefab, and browsing left stops at index 0.
            if (Destr.tapCount > 0 && !nonCambiato && attualeCar + 1 < TutteCarPrefab.Count)
            {

                cambio.Play();

                nonCambiato = true;

                // The current spin angle is carried over so the next model appears at the same
                // orientation.
                Quaternion rotazioneModelli = oggettiROT[0].rotation;


                // DestroyImmediate removes the old model within this frame, so two cars never show
                // at once.
                DestroyImmediate(car);

                attualeCar++;



                car = Instantiate(TutteCarPrefab[attualeCar], Vector3.zero, rotazioneModelli);
                oggettiROT[0] = (car as GameObject).transform;

                // Browsing is locked for 0.3 s after each change.
                Invoke("nonCambiatoRit", 0.3f);
            }

            if (Sinistr.tapCount > 0 && !nonCambiato && attualeCar > 0)
            {

                cambio.Play();

                nonCambiato = true;

                Quaternion rotazioneModelli = oggettiROT[0].rotation;


                DestroyImmediate(car);

                attualeCar -= 1;



                car = Instantiate(TutteCarPrefab[attualeCar], Vector3.zero, rotazioneModelli);
                oggettiROT[0] = (car as GameObject).transform;

                Invoke("nonCambiatoRit", 0.3f);
            }

            #endregion

            // Start works only on an owned car. The choice is saved so the next scene can read
            // attualeCar.
            if (Starter.tapCount > 0 && !nonCambiato && comprata[attualeCar])
            {

                next.Play();
                nonCambiato = true;



                PlayerPrefs.SetInt("attualeCar", attualeCar);

                // The load is delayed 0.1 s so the sound starts. nonCambiato stays set, so no
                // other tap is handled before the scene changes.
                Invoke("caricaQuadDopoAudio", 0.1f);
            }

            #region comprazioneModifiche

            if (Modifica.tapCount > 0 && !nonCambiato && (modificheArr[attualeCar] < 5))
            {

                // An upgrade opens the dialog only if the car is owned and the player can pay for
                // it; otherwise it plays an error and locks input for 0.4 s.
                if ((((modificheArr[attualeCar] + 1) * 400) <= soldiInCassa) && comprata[attualeCar])
                {

                    azioneDaconferma = 1;
                    permesseRicomprare = true;
                    conferma = true;


                    nonCambiato = true;
                }
                else
                {
                    nonCambiato = true;
                    Invoke("nonCambiatoRit", 0.4f);
                    errore.Play();

                   

                    // The red warning points at the cause: money when the car is owned, the
                    // padlock when it is not.
                    if (comprata[attualeCar])
                    {
                        scrittaSoldiInCassa.color = Color.red;
                    }
                    else
                    {
                        lucchettoJoy.guiTexture.color = Color.red;
                    }

                }
            }



            // Buying opens the dialog only when the price is covered. A shortfall turns the money
            // red until nonCambiatoRit resets it.
            if (!comprata[attualeCar] && lucchettoJoy.tapCount > 0 && !nonCambiato)
            {

                if (costoMacchina[attualeCar] <= soldiInCassa)
                {
                    azioneDaconferma = 2;
                    conferma = true;
                    nonCambiato = true;

                    permesseRicomprare = true;
                }
                else
                {
                    errore.Play();
                    scrittaSoldiInCassa.color = Color.red;
                    nonCambiato = true;
                    Invoke("nonCambiatoRit", 0.4f);
                }
            }

            #endregion

            #region rubasoldi

            // Opens an external store page in the browser. Input is locked for 0.3 s so the page
            // opens once per tap.
            if (rubaSoldi.tapCount > 0 && !nonCambiato)
            {
                next.Play();
                nonCambiato = true;

                Invoke("nonCambiatoRit", 0.3f);

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.JalriNia.TRAFFICSURF");
                

          }

            #endregion

        }else{
        	
			#region confermaAzione	
			// The dialog is placed at the origin on every frame spent in confirmation mode.
			gruppoConferma.transform.position = Vector3.zero;
            // Input is accepted only once the dialog has been armed by a request and the 0.1 s
            // lock from an earlier choice has ended.
            if (!AntiDoppiaCompera && permesseRicomprare)
            {

                Destr.enabled = false;
                Sinistr.enabled = false;
                
                Starter.enabled = false;
                Modifica.enabled = false;

                rubaSoldi.enabled = false;
                lucchettoJoy.enabled = false;
                
                if (tastoSI.tapCount > 0)
                {
                    switch (azioneDaconferma)
                    {


                        case 0:

                            break;


                        case 1:
                            //Compra Modifiche
                            if (!AntiDoppiaCompera)
                            {
                                permesseRicomprare = false;
                                AntiDoppiaCompera = true;
                                comprato.Play();

                                // The price is taken before the count rises: at 2 upgrades the
                                // player pays 1200 and the count becomes 3.
                                soldiInCassa -= (modificheArr[attualeCar] + 1) * 400;
                                modificheArr[attualeCar] += 1;
                                PlayerPrefs.SetInt("soldiInCassa", soldiInCassa);
                                PlayerPrefsX.SetIntArray("modificheArr", modificheArr);

                                // Closing the dialog: the state goes back to browsing, and the 0.1
                                // s and 0.4 s locks cover the frames right after.
                                azioneDaconferma = 0;
                                conferma = false;



                                Invoke("AntiDoppiaComperaRit", 0.1f);
                                Invoke("nonCambiatoRit", 0.4f);

                                tastoSI.tapCount = 0;
                                tastoNO.tapCount = 0;
                                

                                Destr.enabled = true;
                                Sinistr.enabled = true;
                                Starter.enabled = true;
                                Modifica.enabled = true;
                                rubaSoldi.enabled = true;
                                lucchettoJoy.enabled = true;

                                gruppoConferma.transform.position = new Vector3 (-1, 0, 0);

                                
                            }
                            break;


                        case 2:
                            //compra Macchina


                            if (!AntiDoppiaCompera)
                            {
                                permesseRicomprare = false;
                                AntiDoppiaCompera = true;

                                // Money and ownership are both saved at once, so a restart cannot
                                // keep one change without the other.
                                soldiInCassa -= costoMacchina[attualeCar];

                                PlayerPrefs.SetInt("soldiInCassa", soldiInCassa);

                                comprata[attualeCar] = true;
                                PlayerPrefsX.SetBoolArray("comprata", comprata);

                                azioneDaconferma = 0;
                                conferma = false;
                                tastoSI.tapCount = 0;
                                tastoNO.tapCount = 0;

                                Invoke("nonCambiatoRit", 0.4f);
                                Invoke("AntiDoppiaComperaRit", 0.1f);

                                Destr.enabled = true;
                                Sinistr.enabled = true;
                                Starter.enabled = true;
                                Modifica.enabled = true;
                                rubaSoldi.enabled = true;
                                lucchettoJoy.enabled = true;

                                gruppoConferma.transform.position = new Vector3 (-1, 0, 0);

                                

                                comprato.Play();
                            }


                            break;

                        default:
                            break;


                    }
                }


            // Cancel closes the dialog the same way as a confirmed choice, without changing money
            // or cars.
            if (tastoNO.tapCount > 0 && !AntiDoppiaCompera)
            {
                permesseRicomprare = false;
                AntiDoppiaCompera = true;
                azioneDaconferma = 0;
                conferma = false;
                tastoSI.tapCount = 0;
                tastoNO.tapCount = 0;

                Invoke("nonCambiatoRit", 0.4f);
                Invoke("AntiDoppiaComperaRit", 0.1f);

                Destr.enabled = true;
                Sinistr.enabled = true;
                Starter.enabled = true;
                Modifica.enabled = true;
                rubaSoldi.enabled = true;
                lucchettoJoy.enabled = true;

                gruppoConferma.transform.position = new Vector3 (-1, 0, 0);

                next.Play();

            }

            }
            #endregion

        }

        // Spins every listed transform at 30 degrees per second around Y, including while the
        // dialog is open.
        for (int i = 0; i < oggettiROT.Count; i++)
        {
            oggettiROT[i].Rotate(0, -30 * Time.deltaTime, 0);

        }


    }

	/// <summary>
	/// Scene index 1 is the mode menu.
	/// </summary>
	void caricaQuadDopoAudio(){
        // Runs 0.1 s after the start tap, once the selection has been saved to attualeCar.
        Application.LoadLevel(1);
	}
}
