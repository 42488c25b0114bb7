/*
 * Plays a clip every time the object is enabled, through an AudioSource it adds in Awake that
 * copies the mixer group of the source on the _manager-tagged object.
 */
using UnityEngine;

public class UnlockedPlaySound : MonoBehaviour {

  public AudioClip sound;
    public AudioSource sourcepull;
	AudioSource source { get { return GetComponent<AudioSource>(); } }

	// Use this for initialization
	void Awake () {
		sourcepull = GameObject.FindGameObjectWithTag ("_manager").GetComponent<AudioSource>();
		gameObject.AddComponent<AudioSource>();
		source.outputAudioMixerGroup =  sourcepull.outputAudioMixerGroup;
		source.clip = sound;
		source.playOnAwake = false;
	}
	
	void PlaySound () {
		source.PlayOneShot(sound);
	}

	void OnEnable() {
		PlaySound ();
	}
}
