/*
 * Plays a clip through SoundManager, either as an effect or as the ambient track with or without a
 * fade, as defaultSound and defaultPlayMode choose. When randomClips has entries, each play first
 * overwrites clip with one of them picked at random.
 */
using UnityEngine;

public class SoundLaunch : MonoBehaviour {

	// ---------------------------------------------------------------------------
	// Unity Editor Objects

	[SerializeField] private AudioClip[]					randomClips				= null;
	[SerializeField] private AudioClip						clip					= null;
	[SerializeField] private bool							playOnEnable			= false;
	[SerializeField] private bool							stopOnLevelLoaded		= false;
	[SerializeField] private eSoundType						defaultSound			= eSoundType.Fx;
	[SerializeField] private eSoundPlayMode					defaultPlayMode			= eSoundPlayMode.NoFade;
	
	// ---------------------------------------------------------------------------
	// Unity methods
	
	private void OnEnable() {
		if (playOnEnable) {
			if (SoundManager.IsReady) {
				play();
			}else{
				// The retry every half second makes the sound play once SoundManager appears.
				Invoke("OnEnable", 0.5f); // wait for the soundManager to be ready
			}
		}
	}

	private void OnLevelWasLoaded(){
		if(stopOnLevelLoaded){
			stop();
		}
	}
	
	// ---------------------------------------------------------------------------
	// Methods

	public void playAsFx() {
		randomizeClip();
		SoundManager.playFx(clip);
	}
	public void playAsFx(float _customVolume) {
		randomizeClip();
		SoundManager.playFx(clip, _customVolume);
	}
	
	public void playAsAmbiant() {
		randomizeClip();
		SoundManager.playAmbiant(clip, false);
	}
	
	public void playAsAmbiantWithFade() {
		randomizeClip();
		SoundManager.playAmbiant(clip, true);
	}
	
	public void play() {
		if (defaultSound == eSoundType.Fx) {
			playAsFx();
		}else{
			if (defaultPlayMode == eSoundPlayMode.NoFade) {
				playAsAmbiant();
			}else{
				playAsAmbiantWithFade();
			}
		}
	}
	
	public void stopAmbiant() {
		SoundManager.stopAmbiant(false);
	}
	
	public void stopAmbiantWithFade() {
		SoundManager.stopAmbiant(true);
	}
	
	public void stop() {
		if (defaultSound == eSoundType.Fx) {
			// SoundManager has no call that stops an effect channel, so this branch only logs.
			Debug.LogWarning("Cant stop fx sound");
		}else{
			if (defaultPlayMode == eSoundPlayMode.NoFade) {
				stopAmbiant();
			}else{
				stopAmbiantWithFade();
			}
		}
	}

	public void setClip(AudioClip _clip){
		clip		= _clip;
	}

	private void randomizeClip() {
		if (randomClips!=null && randomClips.Length>0) {
			// Integer Random.Range excludes its upper bound, so every index from 0 to Length-1 can
			// be picked.
			clip			= randomClips[Random.Range(0, randomClips.Length)];
		}
	}
}
