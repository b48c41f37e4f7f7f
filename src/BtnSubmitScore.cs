using UnityEngine;

public class BtnSubmitScore: MonoBehaviour 
{
	
	private void OnClick()
	{			
		// Needs an object named Leaderboard with an MidatorLeaderBoard.
		MidatorLeaderBoard lb = (MidatorLeaderBoard)GameObject.Find("Leaderboard").GetComponent(typeof(MidatorLeaderBoard));
		lb.SubmitScore();
	}
}
