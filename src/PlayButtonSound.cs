/*
 * Makes a button play its assigned clip when clicked. At Start it adds its own AudioSource and
 * routes it through the mixer group of the AudioSource on the object tagged "_manager".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]

public class PlayButtonSound : MonoBehaviour
{

    public AudioClip sound;
    public AudioSource sourcepull;

    /// <summary>
    /// Both properties look the component up again on every access. source returns the first
    /// AudioSource on the object.
    /// </summary>
    Button button
    {
        get { return GetComponent<Button>(); }
    }

    AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }

    // Use this for initialization
    void Start()
    {
        // Requires an object tagged "_manager" carrying an AudioSource, or Start throws before the
        // click listener is added.
        sourcepull = GameObject.FindGameObjectWithTag("_manager").GetComponent<AudioSource>();

        // A new AudioSource is added on each Start.
        gameObject.AddComponent<AudioSource>();

        source.outputAudioMixerGroup = sourcepull.outputAudioMixerGroup;
        source.clip = sound;
        source.playOnAwake = false;

        button.onClick.AddListener(() => PlaySound());
    }
    void PlaySound()
    {
        source.PlayOneShot(sound);
    }
}
