using UnityEngine;

public class BtnResults: MonoBehaviour 
{
	
	private void OnClick()
	{			
		// Needs an object named Leaderboard with an MidatorLeaderBoard.
		MidatorLeaderBoard lb = (MidatorLeaderBoard)GameObject.Find("Leaderboard").GetComponent(typeof(MidatorLeaderBoard));
		lb.ShowLeaderBoard();
	}
}
