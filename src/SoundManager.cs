using UnityEngine;

/// <summary>
/// Holds the player's audio clips and the AudioSource other scripts play them through.
/// </summary>
public class SoundManager : MonoBehaviour {

    public AudioClip SwimmingSound1 , SwimmingSound2 , woodCut , treeFalling , ArrowFiring , FootStep , swimSound;
    public AudioSource PlayerAudioSource; 
    public AudioClip missionComplete , buttonClickSound , DeerDeath , falling , ArabicMusic;
	// Use this for initialization
	void Start () {
        // Other scripts read this from their own Start, so the AudioSource can still be unset if
        // they run first.
        PlayerAudioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
