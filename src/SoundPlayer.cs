/*
 * Looks up a ClipAudio by id in the array passed to Init and plays it on the given AudioSource. In
 * music mode the entry's first clip becomes the looping source clip; otherwise a random clip from
 * the entry goes out through PlayOneShot. Init must come first, since the source and the array are
 * only set there.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayer : MonoBehaviour {

	AudioSource						audioSource;
	ClipAudio[]						clipAudios;
	private bool					isMusicController;
	
	public void Init( ClipAudio[] clips, AudioSource source, bool musicController ) {
		audioSource						= source;
		clipAudios						= clips;
		isMusicController				= musicController;
	}

	public void setLoop(bool b){
		audioSource.loop						= b;
	}

	public bool play( string id, bool stopCurrent ) {
		if( stopCurrent ) {
			stopClip();
		}
		return play( id );
	}

	private IEnumerator playRandomMusic(string id){

		ClipAudio	clip			= getClip( id );
		int			index			= UnityEngine.Random.Range (0, clip.audioClips.Length);
		
		audioSource.loop			= true;
		audioSource.clip			= clip.audioClips [index];
		audioSource.Play();

		// The coroutine ends after one length of the chosen clip, so callers waiting on playOnce
		// resume while the source keeps looping.
		yield return new WaitForSeconds(audioSource.clip.length);
	}

	public IEnumerator playOnce(string id){

		ClipAudio clip		= getClip( id );

		if (clip != null) {

			if (isMusicController) {
				yield return StartCoroutine( "playRandomMusic", id );
			} else {
				if (clip.audioClips.Length > 0) {
					int	index			= UnityEngine.Random.Range (0, clip.audioClips.Length);
					audioSource.PlayOneShot (clip.audioClips [index]);
					yield break;
				}
			}
		} else {
			Debug.Log("[ERR]can't find clip for id : " + id);
			yield break;
		}
	}

	public bool play( string id ) {
		
		ClipAudio clip		= getClip( id );

		if (clip != null) {
			if ( isMusicController ) {
				audioSource.loop			= true;
				audioSource.clip			= clip.audioClips[0];
				audioSource.Play();
				return true;
			}
			if (clip.audioClips.Length > 0) {
				int	index			= UnityEngine.Random.Range (0, clip.audioClips.Length);
				audioSource.PlayOneShot (clip.audioClips [index]);
				// One-shot playback returns false even though a clip started, so true means a
				// looping music clip was set.
				return false;
			}

		} else {
			Debug.Log("[ERR]can't find clip for id : " + id);
		}
		return false;
	}

	public	ClipAudio getClip( string id ) {
		ClipAudio		 clip			= null;
		
		// A linear search that returns the first entry whose id matches, or null if none does.
		for( int i = 0; i < clipAudios.Length; i++ ) {
			if( id == clipAudios[ i ].id ) {
				clip						= clipAudios[ i ];
				break;
			}
		}
		return				clip;
	}

	public bool IsPlayingClip( string id ) {
		
		ClipAudio		clip			= getClip( id );
		bool			sound			= false;
		if( clip != null && audioSource.isPlaying ) {
			for( int i = 0; i < clip.audioClips.Length; i++ ) {
				// This compares against audioSource.clip, which PlayOneShot does not set, so it
				// matches only clips started through the music path.
				if( clip.audioClips[ i ] == audioSource.clip && clip.id == id) {
					sound						= true;
					break;
				}
			}
		}
		return				sound;
	}
	
	public void stopClip() {
		audioSource.Stop();
	}

	public void stopClip( string clip ) {
	}
}
