using UnityEngine;
using UnityEngine.UI;

/* This mini script is on the the Stats panel and fills the labels with the PlayerPrefs data. Nicer contained and more easier
	to manage than it being attached to the Menu.cs. Menu is getting too big */


public class menustats : MonoBehaviour {


	public Text overallhighscorelabel;
	public Text overallhighmultiplierlabel;
	public Text flipflopratiolabel;

	// Use this for initialization
	void OnEnable () {
		// Refreshed on every enable so the panel shows current saved stats: the score and the jump
		// that Game saved under OverallHighScoreLevel. Missing keys fall back to 0 or empty text.
		overallhighscorelabel.text =  PlayerPrefs.GetInt ("OverallHighScore", 0).ToString() + " " + PlayerPrefs.GetString("OverallHighScoreLevel", "");
		overallhighmultiplierlabel.text = PlayerPrefs.GetFloat("OverallHighMultiplier", 0) + "X";
		// Shown as flips/flops, for example 12/3. Nothing is divided, so zero flops needs no
		// guard.
		flipflopratiolabel.text = PlayerPrefs.GetInt("Flips", 0) + "/" + PlayerPrefs.GetInt("Flops", 0);


	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
