// Stand-in for the Android Native plugin's Google Play sign-in and leaderboards (GooglePlayConnection, GooglePlayManager): signed out until Connect; a leaderboard keeps the best submitted score of the one local player.
using System.Collections.Generic;

public enum GPConnectionState {
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public class GooglePlayConnection {

	public static readonly GooglePlayConnection Instance = new GooglePlayConnection();

	public static GPConnectionState State { get; private set; }

	public void Connect () {
		State = GPConnectionState.STATE_CONNECTED;
	}
}

public class GPScore {
	public int Rank;
	public long Score;
	public string PlayerName;
}

public class GooglePlayManager {

	public static readonly GooglePlayManager Instance = new GooglePlayManager();

	readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public void SubmitScoreById (string leaderboardId, long score, string tag) {
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED || leaderboardId == null) return;
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best) bestScores[leaderboardId] = score;
	}

	public List<GPScore> LoadScores (string leaderboardId) {
		List<GPScore> scores = new List<GPScore>();
		long best;
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED && leaderboardId != null && bestScores.TryGetValue(leaderboardId, out best)) {
			scores.Add(new GPScore { Rank = 1, Score = best, PlayerName = "Player" });
		}
		return scores;
	}
}
