using UnityEngine;

public class AdFreeButtonGate : MonoBehaviour {

	public GameObject AdFreeButton;


	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		setAdFreeActive ();
	}
	// Update is called once per frame
	void Update () {
		
	}

	public void setAdFreeActive ()
	{
		
		// Hidden for ad-free players and for anyone with five or fewer Flips; a missing key reads
		// as 0.
		if (PlayerPrefs.GetInt ("isAdFree") == 1 || PlayerPrefs.GetInt("Flips") <= 5) {
			AdFreeButton.SetActive (false);
		}
		else {
			AdFreeButton.SetActive(true);
		}

		//Temporarily removeing ad free button here

		AdFreeButton.SetActive (false);
	}
}
