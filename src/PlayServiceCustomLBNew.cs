using System.Collections.Generic;
using UnityEngine;

public class PlayServiceCustomLBNew : MonoBehaviour {

	public Game gameScript;
	public string[] leaderboards;			// one id a level, indexed by Game.Level
	public CustomLeaderboardFiledsHolder1[] lines;			// the landed panel's rows (Classic)
	public CustomLeaderboardFiledsHolder1[] arcadeLines;	// the game-over panel's rows (Arcade)

	public string leaderboardID;


	// Arcade: the level's leaderboard, Classic: the game's
	public void SetLeaderboardID () {
		if (gameScript.gameMode == Game.TypeOfGame.Arcade) {
			leaderboardID = leaderboards[gameScript.Level];
		} else {
			leaderboardID = gameScript.LEADERBOARD_ID;
		}
	}

	public void LoadScore () {
		List<GPScore> scores = new List<GPScore>();
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			SetLeaderboardID();
			scores = GooglePlayManager.Instance.LoadScores(leaderboardID);
		}

		CustomLeaderboardFiledsHolder1[] rows = gameScript.gameMode == Game.TypeOfGame.Arcade ? arcadeLines : lines;
		for (int i = 0; i < rows.Length; i++) {
			if (i < scores.Count) {
				rows[i].rank.text = scores[i].Rank.ToString();
				rows[i].score.text = scores[i].Score.ToString();
				rows[i].playerName.text = scores[i].PlayerName;
			} else {
				rows[i].Disable();
			}
		}
	}
}
