/*
 * Steps through a list of clips, playing each one as an effect at volume 0.5 and also setting it
 * as the SoundLaunch's clip.
 */
using UnityEngine;

public class SoundListLaunch : MonoBehaviour {

	// ---------------------------------------------------------------------------
	// Unity Editor Objects

	[SerializeField] private SoundLaunch	m_soundLaunch		= null;
	[SerializeField] private AudioClip[]	m_clipList			= null;

	// ---------------------------------------------------------------------------
	// Member Vars
	private int m_listIndex									= 0;

	// ---------------------------------------------------------------------------
	// Unity methods

	private void Awake() {
		// Starting at the last index makes the first PlayForward wrap around to 0.
		m_listIndex										= m_clipList.Length - 1;
	}

	// ---------------------------------------------------------------------------
	// Methods

	public void ResetListIndex() {
		m_listIndex	= m_clipList.Length - 1;
	}
	public void PlayForward() {
		if (m_soundLaunch != null && m_clipList!=null && m_clipList.Length>0) {
			m_listIndex											= (m_listIndex+1) % m_clipList.Length;
			m_soundLaunch.setClip( m_clipList[m_listIndex] );
			SoundManager.playFx(m_clipList[m_listIndex], 0.5f );
		}
	}

	public void PlayBackward() {
		if (m_soundLaunch != null && m_clipList!=null && m_clipList.Length>0) {

			// Backward plays the current index before stepping back, so after a reset it plays the
			// last clip. Adding Length keeps the modulo non-negative: index 0 of 4 becomes 3.
			m_soundLaunch.setClip( m_clipList[m_listIndex] );
			SoundManager.playFx(m_clipList[m_listIndex], 0.5f );

			m_listIndex											= (m_listIndex+m_clipList.Length-1) % m_clipList.Length;
		}
	}

	public void PlayTrack(int _index) {
		if (m_clipList!=null && m_clipList.Length>0) {
			// Out-of-range indexes are clamped to the first or last track.
			if (_index < 0) {
				_index = 0;
			}else if (_index >= m_clipList.Length) {
				_index	= m_clipList.Length - 1;
			}
			m_soundLaunch.setClip( m_clipList[_index] );
			SoundManager.playFx(m_clipList[_index], 0.5f );
		}
	}
}
