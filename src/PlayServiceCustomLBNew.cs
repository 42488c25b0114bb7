using System.Collections.Generic;
using UnityEngine;

public class PlayServiceCustomLBNew : MonoBehaviour {

	public Game gameScript;
	public string[] leaderboards;			// one id a level, indexed by Game.Level
	public CustomLeaderboardFiledsHolder1[] lines;

	public string leaderboardID;


	// Arcade: the level's leaderboard, Classic: the game's
	public void SetLeaderboardID () {
		if (gameScript.gameMode == 1) {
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

		for (int i = 0; i < lines.Length; i++) {
			if (i < scores.Count) {
				lines[i].rank.text = scores[i].Rank.ToString();
				lines[i].score.text = scores[i].Score.ToString();
				lines[i].playerName.text = scores[i].PlayerName;
			} else {
				lines[i].Disable();
			}
		}
	}
}
