using UnityEngine;

public class GamePlayIntegration : MonoBehaviour {
    public string leaderboardId;
    public string [] medalIds;
    /// <summary>
    /// Index-aligned with medalIds.
    /// </summary>
    public int [] medalMinScores;

    public void SubmitScore(int score) {
        Social.ReportScore (score, this.leaderboardId, success => { });
    }

    public void UnlockMedal(int score) {
        for (int i = 0; i < this.medalIds.Length; i++) {
            if (score >= this.medalMinScores [i]) {
                Social.ReportProgress (this.medalIds [i], 100.0, success => { });
            }
        }
    }
}
