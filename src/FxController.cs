/*
 * Adds a second looping AudioSource with linear rolloff and plays sounds on it by id through a
 * SoundPlayer created in Init, stopping the object's existing source whenever a sound plays. Init
 * must run before playMobSound, because soundPlayer is only assigned there.
 */
using UnityEngine;

public class FxController : MonoBehaviour {

	SoundPlayer						soundPlayer;
	AudioSource 					audioSource;
	AudioSource						referenceAudioSource;

	public ClipAudio[]		clipAudios;
	public string					referenceClipName;

	float							startFadeOutTimer = -1;


	public AudioSource getAudioSource(){
		return audioSource;
	}

	void Awake ()
	{
		referenceAudioSource = GetComponent<AudioSource> ();

		// GetComponent runs before this add, so referenceAudioSource holds the source the object
		// already had, or null.
		audioSource = gameObject.AddComponent ("AudioSource") as AudioSource;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.minDistance = 8;
		audioSource.maxDistance = 14;
		audioSource.spread = 0;
		audioSource.pan = 1;
		audioSource.loop = true;
	}

	private void stopSounds(){

		startFadeOutTimer = Time.time;
	}

	private void Update(){

		// A value of -1 means no fade is running. Each frame lerps from the current volume toward
		// zero, so the steps compound over the second; after that the source is muted.
		if (startFadeOutTimer != -1) {
			if (Time.time - startFadeOutTimer <= 1.0f) {
				float rate = Time.time - startFadeOutTimer;
				audioSource.volume = Mathf.Lerp (audioSource.volume, 0.0f, rate);

			} else {

				if (startFadeOutTimer != -1 && Time.time - startFadeOutTimer > 1.0f) {
					startFadeOutTimer = -1;
					audioSource.mute = true;
				}
			}
		}
	}

	public void Init() {
		soundPlayer									= gameObject.AddComponent<SoundPlayer>();
		soundPlayer.Init( clipAudios, audioSource, false );
	}

	private void playReferenceSound(){

		if (!referenceAudioSource.isPlaying) {
			referenceAudioSource.Play();
		}
	}

	public void playMobSound(string id, bool check){

		// With check false the id is always restarted; with check true it plays only if its clip
		// is not already the source's clip.
		if( !check ) {
			audioSource.Stop();
			soundPlayer.play( id );
		}
		else {
			if( !soundPlayer.IsPlayingClip( id )) {
				soundPlayer.play( id );
			}
		}

		if (referenceAudioSource != null) {
			referenceAudioSource.Stop ();
		}
	}

	public void stopSound( string soundToStop ) {
		audioSource.Stop();
	}

	public SoundPlayer getSoundPlayer() {
		return soundPlayer;
	}
}
