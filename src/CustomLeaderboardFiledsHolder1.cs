/*
 * Holds one leaderboard row's rank, score and name labels; Disable empties all three texts without
 * deactivating anything.
 */
using UnityEngine;
using UnityEngine.UI;
public class CustomLeaderboardFiledsHolder1 : MonoBehaviour
{
	
	public Text rank;
	public Text score;
	public Text playerName;
		
	// Use this for initialization
	void Awake () {

	}
	public void Disable ()
	{
		rank.text = string.Empty;
		score.text = string.Empty;
		playerName.text = string.Empty;
	}

}
