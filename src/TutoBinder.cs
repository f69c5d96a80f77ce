/*
 * Sets up the tutorial screen on Awake. Whether the FirstPlayDone key exists decides which button
 * and pages show, and swipes are wired to page moves, dot moves and a swipe sound, then unwired in
 * OnDestroy.
 */
using UnityEngine;

public class TutoBinder : MonoBehaviour {

	// ---------------------------------------------------------------------------
	// UnityEditor objects

	[SerializeField] private SwipeDetection							m_tutoSwipe			= null;
	[SerializeField] private ListActivationSwitch				m_tutoPages			= null;
	[SerializeField] private ListActivationSwitch				m_tutoDots			= null;
	[SerializeField] private SoundLaunch								m_swipeSound		= null;
	[SerializeField] private GameObject									m_backButton		= null;
	[SerializeField] private GameObject									m_pagePlay			= null;
	[SerializeField] private GameObject									m_pageCredit		= null;

	// ---------------------------------------------------------------------------
	// Unity methods

	private void Awake() {
		Debug.Log("start tutoBinder");

		// A missing key means the first launch: the play page shows, back and credit stay hidden,
		// and the key is saved so later launches take the other branch.
		bool _isTuto		= ES2.Exists("FirstPlayDone");

		m_backButton.SetActive(_isTuto);
		m_pagePlay.SetActive(!_isTuto);
		m_pageCredit.SetActive(_isTuto);

		if (!_isTuto) {
			ES2.Save(true, "FirstPlayDone");
		}

		m_tutoSwipe.m_onSwipeLeft		+= m_tutoDots.moveForward;
		m_tutoSwipe.m_onSwipeLeft		+= m_tutoPages.moveForward;
		m_tutoSwipe.m_onSwipeLeft		+= m_swipeSound.playAsFx;
		m_tutoSwipe.m_onSwipeRight	+= m_tutoDots.moveBackward;
		m_tutoSwipe.m_onSwipeRight	+= m_tutoPages.moveBackward;
		m_tutoSwipe.m_onSwipeRight	+= m_swipeSound.playAsFx;
	}

	private void OnDestroy() {
		// Each handler added in Awake is removed here, so the swipe detector keeps no references
		// to these targets.
		m_tutoSwipe.m_onSwipeLeft		-= m_tutoDots.moveForward;
		m_tutoSwipe.m_onSwipeLeft		-= m_tutoPages.moveForward;
		m_tutoSwipe.m_onSwipeLeft		-= m_swipeSound.playAsFx;
		m_tutoSwipe.m_onSwipeRight	-= m_tutoDots.moveBackward;
		m_tutoSwipe.m_onSwipeRight	-= m_tutoPages.moveBackward;
		m_tutoSwipe.m_onSwipeRight	-= m_swipeSound.playAsFx;
	}
}
