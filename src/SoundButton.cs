/*
 * Shows an on or off sprite for the fx channel, the ambient channel or both, and flips the
 * matching SoundManager mute when toggled.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	
	// ---------------------------------------------------------------------------
	// Unity Editor Objects
	
	[SerializeField] private eSoundType							soundType			= eSoundType.Fx;
	[SerializeField] private UISprite								soundOnSprite		= null;
	[SerializeField] private UISprite								soundOffSprite		= null;
	
	// ---------------------------------------------------------------------------
	// Unity methods
	
	private void OnEnable() {
		if (SoundManager.IsReady) {
			bool _isMute = (soundType == eSoundType.Fx) ? SoundManager.MuteFx : SoundManager.MuteAmbiant;
		
			soundOnSprite.enabled		= !_isMute;
			soundOffSprite.enabled		= _isMute;
		}else{
			// If SoundManager has no instance yet, the check repeats every half second until it
			// has one.
			Invoke("OnEnable", 0.5f);
		}
	}
	
	// ---------------------------------------------------------------------------
	// Methods
	
	public void toggleSound() {
		if (SoundManager.IsReady) {
			bool isMute					= false;
			switch (soundType) {
			case eSoundType.Fx:
				isMute						= !SoundManager.MuteFx;
				SoundManager.MuteFx			= isMute;
				break;
			case eSoundType.Ambiant:
				isMute						= !SoundManager.MuteAmbiant;
				SoundManager.MuteAmbiant	= isMute;
				break;
			case eSoundType.Both:
				// For Both, the new state comes from the ambient mute and goes through
				// SoundManager.Mute, which sets both channels and saves the setting.
				isMute						= !SoundManager.MuteAmbiant;
				SoundManager.Mute			= isMute;
				break;
			}
			
			soundOnSprite.enabled		= !isMute;
			soundOffSprite.enabled		= isMute;
		}
	}
}
