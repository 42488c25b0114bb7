/*
 * Each method plays its one assigned clip with PlayOneShot, so a new sound layers over any still
 * playing rather than cutting it off.
 */
using UnityEngine;

/// <summary>
/// The jumper's sounds, played through this object's AudioSource.
/// </summary>
public class Sounds : MonoBehaviour {

	public AudioClip jumpClip;
	public AudioClip waveClip;
	public AudioClip landClip;
	public AudioClip hitClip;
	public AudioClip gruntClip;

	/// <summary>
	/// The AudioSource is fetched again on every play, so it has to stay on this object.
	/// </summary>
	AudioSource source { get { return GetComponent<AudioSource>(); } }

	public void JumpAudio () {
		source.PlayOneShot(jumpClip);
	}

	public void WaveAudio () {
		source.PlayOneShot(waveClip);
	}

	public void LandAudio () {
		source.PlayOneShot(landClip);
	}

	public void HitAudio (Collision col) {
		source.PlayOneShot(hitClip);
	}

	public void GruntAudio (Collision col) {
		source.PlayOneShot(gruntClip);
	}
}
