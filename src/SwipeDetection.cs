/*
 * Turns a left-button press and release into swipe callbacks, measuring the drag as a fraction of
 * screen width and height. Each release fires at most one horizontal and one vertical callback, so
 * a diagonal drag fires both. The public Swipe methods fire the same callbacks without input.
 */
using UnityEngine;

public class SwipeDetection : MonoBehaviour {
	[SerializeField] float m_validSwipeDistance = 0.15f;

	Vector3 m_pressPosition;
	bool m_isPressed;
	
	public delegate void SimpleCallback();
	public SimpleCallback	m_onSwipeLeft;
	public SimpleCallback	m_onSwipeRight;
	public SimpleCallback	m_onSwipeUp;
	public SimpleCallback	m_onSwipeDown;
	
	void OnEnable () {
		// Drops a press left pending if the object was disabled mid-drag.
		m_isPressed = false;
	}
	
	void Update () {
		if (!m_isPressed) {
			if (Input.GetMouseButtonDown(0)) {
				m_pressPosition = Input.mousePosition;
				m_isPressed = true;
			}
		}
		else {
			if (Input.GetMouseButtonUp(0)) {
				Vector3 deltaPos = Input.mousePosition - m_pressPosition;
				
				// For example, on a 1000-pixel-wide screen a 200-pixel drag gives 0.2, past the
				// 0.15 default.
				float xSwipeDiff = deltaPos.x / Screen.width;
				float ySwipeDiff = deltaPos.y / Screen.height;
				
				if (xSwipeDiff > m_validSwipeDistance) {
					if (m_onSwipeRight != null)
						m_onSwipeRight();
				}
				else if (xSwipeDiff < -m_validSwipeDistance) {
					if (m_onSwipeLeft != null )
						m_onSwipeLeft();
				}
				
				if (ySwipeDiff > m_validSwipeDistance) {
					if (m_onSwipeUp != null)
						m_onSwipeUp();
				}
				else if (ySwipeDiff < -m_validSwipeDistance) {
					if (m_onSwipeDown != null)
						m_onSwipeDown();
				}
				m_isPressed = false;
			}
		}
	}

	public void SwipeLeft () {
		if (m_onSwipeLeft != null)
			m_onSwipeLeft();
	}
	
	public void SwipeRight () {
		if (m_onSwipeRight != null)
			m_onSwipeRight();
	}
	
	public void SwipeUp () {
		if (m_onSwipeUp != null)
			m_onSwipeUp();
	}
	
	public void SwipeDown () {
		if (m_onSwipeDown != null)
			m_onSwipeDown();
	}
}
