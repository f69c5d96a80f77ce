/*
 * Keeps one music player across scenes: the first instance keeps its parent alive, and any later
 * one destroys its own parent. Tracks are picked by id through a SoundPlayer in music mode,
 * starting with one chosen from the scene name. Volume changes fade over fadeDuration seconds in
 * Update, using oldVolume, newVolume and fadeTimer.
 */
using UnityEngine;
using System.Collections;

public class MusicController : MonoBehaviour {

	static	MusicController	instance			= null;
	SoundPlayer					soundPlayer;
	AudioSource					audioSource;
	private float				referenceVolume		= 1.0f;
	private float				fadeTimer			= -1f;
	private float				fadeDuration		= 1;
	private float 				newVolume			= 1.0f;
	public ClipAudio[]			clipAudios;
	private float	 			soundControllerVolume;
	private string				lastId;

	private float				oldVolume;

	void Awake(){

		if (MusicController.GetInstance () != null) {
			// A duplicate destroys its whole parent hierarchy, not just this component.
			Destroy (transform.parent.gameObject);
		} else {

			DontDestroyOnLoad (transform.parent.gameObject);
			instance			= this;
			audioSource			= GetComponent<AudioSource> ();
			soundPlayer			= gameObject.AddComponent<SoundPlayer> ();
			soundPlayer.Init (clipAudios, audioSource, true);

			referenceVolume				= 0.6f;
			soundControllerVolume		= 0.6f;

			playStageMusic();
		}
	}

	public static MusicController GetInstance(){
		return instance;
	}

	public void playStageMusic(){

		switch( Application.loadedLevelName ) {
		case "LevelsPicker": 
		case "MainMenu":
		case "Shop":
			playSound("MainMenu", true);
			break;
		case "[LEVEL]-Hospital":
			playSound("IG-01", true);
			break;
		case "[LEVEL]-Street":
			playSound("IG-02", true);
			break;
		default:
			break;
		}
	}

	public void changeBasisVolume( float f ){
		referenceVolume		= f;
	}

	public IEnumerator playSoundAndWait (string id) {
		
		while (true) {
			lastId		= id;
			if (audioSource != null) {
				audioSource.Stop ();
				// Loops without end: it stops the source, then waits for SoundPlayer.playOnce on
				// the id before the next pass.
				yield return soundPlayer.StartCoroutine ("playOnce", id);
			}
		}
	}

	public void playSound( string id, bool check ) {

		lastId		= id;

		if( !check ) {
			audioSource.Stop();
			soundPlayer.play( id );
		}
		else {
			// With check true the track restarts only if it is not already playing, and fadeIn
			// runs only when play returns true.
			if( soundPlayer != null && !soundPlayer.IsPlayingClip( id ) && soundPlayer.play( id ) ) {
				fadeIn();
			}
		}
	}

	public void stopSound() {
		if (audioSource.isPlaying) {
			fadeOut ();
		}
	}

	public void play() {
		if (lastId != string.Empty && soundPlayer != null) {
			soundPlayer.play ( lastId );
		}
	}

	public void fadeIn() {
		oldVolume			= 0;
		audioSource.volume	= oldVolume;
		// The target is the lower of the two volumes; with both at 0.6 after Awake, a fade-in goes
		// from 0 to 0.6.
		newVolume			= soundControllerVolume > referenceVolume ? referenceVolume : soundControllerVolume;
		fadeTimer			= Time.time;
	}

	public void fadeOut() {
		oldVolume			= soundControllerVolume > referenceVolume ? referenceVolume : soundControllerVolume;
		newVolume			= 0;
		audioSource.volume	= oldVolume;
		fadeTimer			= Time.time;
	}

	void Update() {
		if( fadeTimer != -1f && Time.time - fadeTimer < fadeDuration ) {
			// rate runs from 0 to 1; at 0.25 s into a 1 s fade from 0 to 0.6, the volume is 0.15.
			float rate			= ( Time.time - fadeTimer ) / fadeDuration;
			audioSource.volume	= Mathf.Lerp( oldVolume, newVolume, rate );
		}
		else if( fadeTimer != -1f && Time.time - fadeTimer >= fadeDuration ) {
			fadeTimer				= -1f;
			audioSource.volume		= newVolume;
			if( newVolume == 0 ) {
				soundPlayer.stopClip();
			}
		}
	}
}
