/*
 * Cycles the banner 15 s shown and 15 s hidden, starting 8 s after Start, and shows an
 * interstitial on request. LevaLeaderDaCalcolo cancels both pending steps and hides the banner,
 * then repeats this 0.15 s later through levaAncora. The cycle then stays stopped until
 * MostraPubblicitaLead is called again.
 */
using UnityEngine;

public class MostraPubblicita : MonoBehaviour {
	
	public AndroidAdMobBanner bannerLead;
	
	public AndroidAdMobBannerInterstitial bannerInterst;
	
	// Use this for initialization
	void Start () {
		
		Invoke("MostraPubblicitaLead",8f);
		
		
	}
	
	
	public void MostraPubblicitaInt () {
		
		
		bannerInterst.ShowBanner();
		
		
	}
	
	public void LevaLeaderDaCalcolo () {
		
		CancelInvoke("LevaPubblicitaLead");
		CancelInvoke("MostraPubblicitaLead");
		bannerLead.HideBanner();
	
		Invoke("levaAncora",0.15f);
	}
	
	
	private void levaAncora () {
		CancelInvoke("LevaPubblicitaLead");
		CancelInvoke("MostraPubblicitaLead");
		bannerLead.HideBanner();
	}
	
	public void MostraPubblicitaLead ()  {
		
		bannerLead.ShowBanner();
		Invoke("LevaPubblicitaLead",15f);
		
	}
	
	public void LevaPubblicitaLead ()  {
		
		
		
		bannerLead.HideBanner();
	Invoke("MostraPubblicitaLead",15f);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
