/*
 * Keeps one persistent audio hub with a pool of effect sources and one ambient source, reached
 * through static members; most setters and play calls log a warning and do nothing while no
 * instance exists. Effects rotate through the pool, so each play reuses the channel used longest
 * ago and cuts off whatever it held. Ambient clips switch or stop either at once or through fade
 * coroutines. Volume setters clamp each source to 0..1, and the combined mute is saved through the
 * player data manager.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	// ---------------------------------------------------------------------------
	// Static
	
	private static SoundManager instance				= null;
	
	// ---------------------------------------------------------------------------
	// Unity Editor Objects
	
	[SerializeField] private AudioSource[]						audioFxChannels			= null;
	private int													channelIndex			= 0;
	[SerializeField] private AudioSource						audioAmbiant			= null;
	[SerializeField] private float								fxVolume				= 1.0f;
	[SerializeField] private float								ambiantVolume			= 1.0f;
	
	// ---------------------------------------------------------------------------
	// Unity methods

	void Awake() {
		// A second manager destroys its own object, so the first remains the only instance.
		if (instance!=null && instance!=this) {
			Destroy(gameObject);
			
		}else{
			instance				= this;
			channelIndex			= 0;
			DontDestroyOnLoad( gameObject );
			// Mute is loaded from the saved sound setting, and its setter writes the value back
			// through saveSound.
			Mute					= !DataManager.GetInstance().getPlayerDataManager().IsSoundOn();
		}
	}
	
	// ---------------------------------------------------------------------------
	// Acessors
	
	public static bool IsReady {
		get { return (instance != null); }
	}
	
	public static float Volume {
		set { 
			if (instance) {
				instance.fxVolume				= instance.setVolume(instance.audioFxChannels, value);
				instance.ambiantVolume			= instance.setVolume(instance.audioAmbiant, value);
			}else{
				Debug.LogWarning("SoundManager not ready");
			}
		}
	}

	public static float VolumeFx {
		get { 
			return (instance) ? instance.fxVolume : -1f; 
		} 
		set { 
			if (instance) {
				instance.fxVolume				= instance.setVolume(instance.audioFxChannels, value);
			}else{
				Debug.LogWarning("SoundManager not ready");
			}
		} 
	}
	
	public static float VolumeAmbiant {
		get { 
			return (instance) ? instance.ambiantVolume : -1f; 
		} 
		set { 
			if (instance) {
				instance.ambiantVolume = instance.setVolume(instance.audioAmbiant, value);
			}else{
				Debug.LogWarning("SoundManager not ready");
			}
		}
	}
	
	public static bool Mute {
		set { 
			if (instance) {
				MuteFx = value;
				instance.audioAmbiant.mute			= value;
				DataManager.GetInstance().getPlayerDataManager().saveSound(!value);
			}else{
				Debug.LogWarning("SoundManager not ready");
			}
		}
	}
	
	public static bool MuteFx {
		get {
			// The pool's mute state is read from channel 0 only, since the setter gives every
			// channel the same value.
			return (instance && instance.audioFxChannels != null && instance.audioFxChannels.Length>0) ? instance.audioFxChannels[0].mute : false;
		} 
		set {
			if (instance && instance.audioFxChannels != null) {
				for (int i = 0; i < instance.audioFxChannels.Length; ++i) {
					instance.audioFxChannels[i].mute	= value;
				}
			}else{
				Debug.LogWarning("SoundManager not ready");
			}
		} 
	}
	
	public static bool MuteAmbiant {
		get { 
			return (instance) ? instance.audioAmbiant.mute : false; 
		} 
		set { 
			if (instance) {
				instance.audioAmbiant.mute			= value;
			}else{
				Debug.LogWarning("SoundManager not ready");
			}
		}
	}
	
	public static bool IsPaused {
		get { return (instance) ? !instance.audioAmbiant.isPlaying : true; }
	}
	
	
	// ---------------------------------------------------------------------------
	// Methods

	public static void playFx(AudioClip _clip) {
		// Assigning VolumeFx to itself pushes the stored fx volume back onto every channel,
		// undoing any custom volume a previous playFx(clip, volume) left on a pooled source.
		VolumeFx		= VolumeFx;

		if (instance && instance.audioFxChannels != null && instance.audioFxChannels.Length>0) {
			AudioSource source								= instance.audioFxChannels[instance.channelIndex];
			// The index wraps with modulo, so 3 channels cycle 0, 1, 2, 0.
			instance.channelIndex							= (instance.channelIndex + 1) % instance.audioFxChannels.Length;
			
			source.clip										= _clip;
			source.Play();
		}else{
			Debug.LogWarning("SoundManager not ready");
		}
	}
	
	public static void playFx(AudioClip _clip, float _customVolume) {
		if (instance && instance.audioFxChannels != null && instance.audioFxChannels.Length>0) {
			AudioSource source								= instance.audioFxChannels[instance.channelIndex];
			instance.channelIndex							= (instance.channelIndex + 1) % instance.audioFxChannels.Length;
			
			source.clip										= _clip;
			source.volume									= _customVolume;
			source.Play();
		}else{
			Debug.LogWarning("SoundManager not ready");
		}
	}
	
	public static void playAmbiant(AudioClip _clip, bool _fade) {
		if (instance) {
			if (_fade) {
				instance.StartCoroutine( instance.fadeToNextClip(_clip) );
			}else{
				instance.audioAmbiant.Stop();
				instance.audioAmbiant.clip					= _clip;
				instance.audioAmbiant.Play();
			}
		}else{
			Debug.LogWarning("SoundManager not ready");
		}	
	}
	
	public static void pauseAmbiant(bool _fade) {
		if (instance) {
			if (instance.audioAmbiant.isPlaying) {
				// Toggles the source: a playing one is paused, and any other is played.
				instance.audioAmbiant.Pause();
			}else{
				instance.audioAmbiant.Play();
			}
		}else{
			Debug.LogWarning("SoundManager not ready");
		}
	}
	
	public static void stopAmbiant(bool _fade) {
		if (instance) {
			if (_fade) {
				instance.StartCoroutine( instance.fadeToStop() );
			}else{
				instance.audioAmbiant.Stop();
			}
		}else{
			Debug.LogWarning("SoundManager not ready");
		}
	}
	
	private float setVolume(AudioSource _source, float _value) {
		if (_value < 0) {
			_value					= 0;
		}else if (_value > 1) {
			_value					= 1;
		}
		_source.volume				= _value;
		return _value;
	}
	
	private float setVolume(AudioSource[] _sources, float _value) {
		if (_sources != null) {
			for (int i = 0; i < _sources.Length; ++i) {
				setVolume(_sources[i], _value);
			}
		}
		return _value;
	}
	
	// ---------------------------------------------------------------------------
	// Coroutine
	
	private IEnumerator fadeToNextClip(AudioClip _clip) {
		float duration										= 1;
		// timeStart marks the end of the fade, so timer counts down from duration; with 0.5 s left
		// of 1 s, the volume is half of ambiantVolume.
		float timeStart										= Time.time + duration;
		float timer											= duration;
		// The loop ends once under 0.1 s remain, so the ramp stops a little above zero before the
		// clip switches.
		while (timer > 0.1f) {
			yield return true;
			
			timer											= timeStart - Time.time;
			audioAmbiant.volume								= ambiantVolume * timer/duration;
		}
		audioAmbiant.Stop();
		audioAmbiant.clip									= _clip;
		audioAmbiant.Play();
		
		timeStart											= Time.time + duration;
		timer												= duration;
		while (timer > 0.1f) {
			yield return true;
			
			timer											= timeStart - Time.time;
			// The fade-in mirrors the fade-out with 1 - timer/duration, and the line after the
			// loop sets the exact volume the loop stops short of.
			audioAmbiant.volume								= ambiantVolume * (1 - timer/duration);
		}
		audioAmbiant.volume									= ambiantVolume;
	}
	
	private IEnumerator fadeToStop() {
		float duration										= 0.4f;
		float timeStart										= Time.time + duration;
		float timer											= duration;
		while (timer > 0.1f) {
			yield return true;
			
			timer											= timeStart - Time.time;
			audioAmbiant.volume								= ambiantVolume * timer/duration;
		}
		audioAmbiant.Stop();
		// The volume is restored after stopping so the next ambient clip starts at ambiantVolume.
		audioAmbiant.clip									= null;
		audioAmbiant.volume									= ambiantVolume;
	}
}
