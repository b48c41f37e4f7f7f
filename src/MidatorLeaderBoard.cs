using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// On the "Leaderboard" object: signs the player in, reports the best 0-100 km/h time and shows the
/// board, all through Social.
/// </summary>
public class MidatorLeaderBoard : MonoBehaviour {

	const string LeaderboardID = "lb100kmh";

	public void Connect () {
		Social.localUser.Authenticate(success => Debug.Log("Leaderboard connected: " + success));
	}

	/// <summary>
	/// Reports the saved best in milliseconds, once Measure has saved one.
	/// </summary>
	public void SubmitScore () {
		if (ObscuredPrefs.GetBool("b_result_100mkh", false)) {
			long score = Mathf.RoundToInt(ObscuredPrefs.GetFloat("result_100kmh", 0) * 1000);
			Social.ReportScore(score, LeaderboardID, success => Debug.Log("Score submitted: " + success));
		}
	}

	public void ShowLeaderBoard () {
		Social.ShowLeaderboardUI();
	}
}
