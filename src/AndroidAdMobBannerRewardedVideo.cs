using System;
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;

public class AndroidAdMobBannerRewardedVideo : MonoBehaviour {


	public string RewardedVideoUnityId;
	/// <summary>
	/// Flags are static because the ad callbacks are static and share state across all instances.
	/// </summary>
	static bool vidloaded;
	static bool buttonPressed;

	public static Game gamescript = null;



	void Awake() {
		if (Singleton<AndroidAdMobController>.Instance.IsInited) {
			// Initialization is done, we may change ad unit IDs now:
			if (!Singleton<AndroidAdMobController>.Instance.RewardedVideoAdUnitId.Equals(RewardedVideoUnityId)) {
				Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(RewardedVideoUnityId);
			}

		} else {
			Singleton<AndroidAdMobController>.Instance.Init(RewardedVideoUnityId);
		}
		//Rewarded event only gets called after video is completed
		Singleton<AndroidAdMobController>.Instance.OnRewarded -= HandleOnRewarded;
		Singleton<AndroidAdMobController>.Instance.OnRewarded += HandleOnRewarded;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdFailedToLoad -= HandleRVFailedtoLoad;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdFailedToLoad += HandleRVFailedtoLoad;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded -= HandleVidLoaded;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += HandleVidLoaded; //Start rewardedVideo here
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed -= HandleOnRewardedVidClosed;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVidClosed; //Load rewarded video here

		Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();

	}


	// Use this for initialization
	void Start () {

	}



	public void ShowRewardedVideo() {
		// Blocks repeat presses until the rewarded, closed or failed callback clears the flag.
		if (!buttonPressed) {
			if (Singleton<AndroidAdMobController>.Instance.IsInited) {
				// Initialization is done, we may change ad unit IDs now:
				if (!Singleton<AndroidAdMobController>.Instance.RewardedVideoAdUnitId.Equals(RewardedVideoUnityId)) {
					Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(RewardedVideoUnityId);
				}

			} else {
				Singleton<AndroidAdMobController>.Instance.Init(RewardedVideoUnityId);
			}
			//If vid is finished loading, then play it
			if (vidloaded) {
				Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
			} else {
				//Otherwise load it then play it
				Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
			}
			buttonPressed = true;
		}

	}

	/// <summary>
	/// Writes -1 under the current level key and records the unlock time and count.
	/// </summary>
	static void HandleOnRewarded (string a, int i){
		vidloaded = false;
		buttonPressed = false;
		Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
		gamescript = GameObject.FindGameObjectWithTag ("_manager").GetComponent<Game>();
		PlayerPrefs.SetInt (gamescript.levelKey, -1);
		gamescript.startUnlockTimer = System.DateTime.Now;
		// ToBinary keeps DateTime.Kind so FromBinary restores the same moment.
		PlayerPrefs.SetString ("PrefsTime", gamescript.startUnlockTimer.ToBinary().ToString());
		gamescript.howManyUnlocks++;
		PlayerPrefs.SetInt ("howManyUnlocks", gamescript.howManyUnlocks);
	}

	/// <summary>
	/// Reloads after closing so the next press can show a video at once.
	/// </summary>
	static void HandleOnRewardedVidClosed() {
		vidloaded = false;
		buttonPressed = false;
		Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
	}

	/// <summary>
	/// Failure only clears the flags; the next press triggers a new load.
	/// </summary>
	static void HandleRVFailedtoLoad(int a) {
		vidloaded = false;
		buttonPressed = false;
	}

	/// <summary>
	/// A load that finishes after a press shows the video straight away; otherwise it waits for
	/// vidloaded.
	/// </summary>
	static void HandleVidLoaded() {
		if (buttonPressed)
		{
			Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
		}
		vidloaded = true;
	}




	//we just use the current scene name and this game object name
	public string sceneBannerId {
		// Scene "Menu" and object "Ads" give "Menu_Ads".
		get {
			return SceneManager.GetActiveScene ().name + "_" + gameObject.name;
		}
	}
}
