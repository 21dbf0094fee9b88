using UnityEngine;

/// <summary>
/// Leaderboards and achievements: board 0 no-limit score, 1 two-minute score, 2 bike score, 3 car top
/// speed, 4 bike top speed; eight achievements. The ids are filled in the Inspector.
/// </summary>
public class GestLeadAchiev : MonoBehaviour {

	public string[] idLeaderboard;
	public string[] idAchievement;

	public void connetti () {
		SA_Singleton<GooglePlayConnection>.instance.connect();
	}

	public void vediLeaderb () {
		GooglePlayScores.ShowLeaderboards();
	}

	public void vediAchiev () {
		GooglePlayScores.ShowAchievements();
	}

	public void MandaPuntegg (int punteggio, int classifica) {
		GooglePlayScores.SubmitScore(idLeaderboard[classifica], punteggio);
	}

	public void SbloccaAchiev (int numero) {
		GooglePlayScores.UnlockAchievement(idAchievement[numero]);
	}
}
