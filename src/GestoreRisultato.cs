/*
 * Shows the end-of-run result panel and handles the tap that starts the next run. MostraRisult
 * turns off the accelerator and brake controls and fills in the score and money texts. It also
 * hides the banner through MostraPubblicita and sometimes shows an interstitial. Two seconds later
 * vaiDeRestart sets possoRestart, and only then does Update accept a tap on riavvia. That tap
 * clears the panel with levaScritteElogo, calls the player's RinizioMatch and turns the controls
 * back on. HudCar reads nonPausaOnFocus so that a focus change does not pause the game while an
 * interstitial is up.
 */
using UnityEngine;

public class GestoreRisultato : MonoBehaviour {
	
	public GameObject rettangoloCalcolo;
	public GameObject logoSoldi;
	public GameObject riavviaObj;
	
	public GameObject RestartScrObj;
	
	public Ago_joystickC accel;
	public Ago_joystickC fren;
	
	public Ago_joystickC riavvia;
	
	private MostraPubblicita pubblicit;
	
	private TrafficCarController Giocat;
	
	public GameObject ScrCalcoloSoldiDiviso;
	public GameObject ScrCalcoloSoldiDiviso2;
	
	/// <summary>
	/// Set by a restart tap and cleared 0.3 s later by cliccatoOff, so a touch held over several
	/// frames cannot restart twice.
	/// </summary>
	private bool cliccato;
	
	/// <summary>
	/// Stays false from MostraRisult until vaiDeRestart runs 2 s later, and becomes false again
	/// after a restart; while it is false, Update ignores riavvia.
	/// </summary>
	private bool possoRestart;
	
	public bool nonPausaOnFocus;
	
	
	public GUIText YourScoreis;
	
	public GUIText ScrScoreOnly;
	public GUIText ScrCalcSoloHiVel;
	public GUIText ScrCalcSorpas;
	public GUIText ScrCalcoloSoldi;
	
	
	/// <summary>
	/// comboTot is the part of score earned from combos, and the rest counts as high-speed score.
	/// Example: score 1250, comboTot 250 and counterCombo 8 give 100$ from speed (1000/10) plus 40$
	/// from overtakes (8*5), for a total of 140$. The SonoMoto branch shows half of that, 70$.
	/// </summary>
	public void MostraRisult (int counterCombo, float score, float comboTot) {
				
		accel.enabled=false;
		fren.enabled=false;
		possoRestart=false;
	
		rettangoloCalcolo.SetActive(true);
		logoSoldi.SetActive(true);
		
		YourScoreis.text="Your score:";
		ScrScoreOnly.text= score.ToString("0.0");
		ScrCalcSoloHiVel.text="HighSpeed score: "+(score-comboTot).ToString("0")+">>  "+((score-comboTot)/10f).ToString("0")+"$+";
		ScrCalcSorpas.text="Close overtakes: "+counterCombo.ToString("0")+">>  "+((counterCombo)*5).ToString("0")+"$=";
		
		// SonoMoto selects the halved total and also shows the two extra divided-money objects,
		// which levaScritteElogo and Start hide again.
		if (!Giocat.SonoMoto) {
			ScrCalcoloSoldi.text="Your total revenue:   "+(((score-comboTot)/10f)+(counterCombo*5f)).ToString("0")+"$ ";
		}
		
		else {
			ScrCalcoloSoldi.text="Your total revenue/4 :   "+(((((score-comboTot)/10f)+(counterCombo*5f))/2f)).ToString("0")+"$ ";
			ScrCalcoloSoldiDiviso.SetActive(true);
			ScrCalcoloSoldiDiviso2.SetActive(true);
		}
		
		riavviaObj.SetActive(true);

		pubblicit.LevaLeaderDaCalcolo();
		
		// Random.Range with int arguments excludes the upper bound, so numero is 1 to 10. Values 7
		// to 10 show the interstitial, which is 4 chances in 10.
		int numero =Random.Range(1,11);
		
		if (numero>6) {
			
			nonPausaOnFocus=true;
			pubblicit.MostraPubblicitaInt();
			Invoke("rimettiPauseDaOnFocus",4f);
		}
		
		Invoke("vaiDeRestart",2f);
		
		
	}
	
	private void rimettiPauseDaOnFocus () {
		
		// The interstitial has had its 4 seconds: focus changes pause the game again.
		nonPausaOnFocus=false;
		
	}
	
	private void vaiDeRestart () {
		
		possoRestart=true;
		RestartScrObj.SetActive(true);
	}
	
	// Use this for initialization
	void Start () {
		pubblicit=GameObject.FindGameObjectWithTag("pubblic").GetComponent("MostraPubblicita") as MostraPubblicita;
		Giocat=GameObject.FindGameObjectWithTag("Player").GetComponent("TrafficCarController") as TrafficCarController;
		riavviaObj.SetActive(false);
		RestartScrObj.SetActive(false);
		YourScoreis.text=string.Empty;
		ScrScoreOnly.text=string.Empty;
		ScrCalcSoloHiVel.text=string.Empty;
		ScrCalcSorpas.text=string.Empty;
		ScrCalcoloSoldi.text=string.Empty;
		ScrCalcoloSoldiDiviso.SetActive(false);
		ScrCalcoloSoldiDiviso2.SetActive(false);
		rettangoloCalcolo.SetActive(false);
		logoSoldi.SetActive(false);
	}
	
	private void levaScritteElogo () {
		
			YourScoreis.text=string.Empty;
		ScrScoreOnly.text=string.Empty;
		ScrCalcSoloHiVel.text=string.Empty;
		ScrCalcSorpas.text=string.Empty;
		ScrCalcoloSoldi.text=string.Empty;
		ScrCalcoloSoldiDiviso.SetActive(false);
		ScrCalcoloSoldiDiviso2.SetActive(false);
		rettangoloCalcolo.SetActive(false);
		logoSoldi.SetActive(false);
		
		riavvia.tapCount=0;
		
		riavviaObj.SetActive(false);
		
		riavvia.tapCount = 0;
	}
	
	private void cliccatoOff () {
		
		cliccato=false;
	}
	

	
	// Update is called once per frame
	void Update () {
		
		// A restart needs three things at once: a tap on riavvia, no tap handled in the last 0.3
		// s, and the 2 s wait after the result has finished.
		if (riavvia.tapCount>0 && !cliccato && possoRestart) {
			
			pubblicit.MostraPubblicitaLead();
			
			cliccato=true;
			levaScritteElogo();
			Giocat.RinizioMatch();
			
			accel.enabled=true;
			Invoke ("cliccatoOff",0.3f);
			fren.enabled=true;
			
			RestartScrObj.SetActive(false);
			
			possoRestart=false;
			
		}
		
	}
}
