/*
 * Shows a popup container and stores one callback; confirming runs it and hides the popup, while
 * closing only hides it.
 */
using UnityEngine;

public class ConfirmationPopup : MonoBehaviour {
	
	// ---------------------------------------------------------------------------
	// Unity Editor Objects
	
	[SerializeField] private UILabel							m_messageLabel				= null;
	[SerializeField] private GameObject							m_popupContainer			= null;
	
	// ---------------------------------------------------------------------------
	// Method vars
	
	private SimpleCallback										m_confirmationAction		= null;
	public delegate void										SimpleCallback();
	
	// ---------------------------------------------------------------------------
	// Methods
	
	public void OnOpen(string _messageText, SimpleCallback _onConfirm) {
		m_confirmationAction	= _onConfirm;
		m_messageLabel.text		= _messageText;
		m_popupContainer.SetActive(true);
	}
	
	/// <summary>
	/// The label keeps its current text here, and only the callback is replaced.
	/// </summary>
	public void OnOpen(SimpleCallback _onConfirm) {
		m_confirmationAction	= _onConfirm;
		m_popupContainer.SetActive(true);
	}
	
	public void OnConfirm() {
		// The callback may be null, and confirming then just hides the popup; it is not cleared
		// afterwards, so a second confirm runs it again.
		if (m_confirmationAction != null) {
			m_confirmationAction();
		}
		
		m_popupContainer.SetActive(false);
	}
	
	public void OnClose() {
		m_popupContainer.SetActive(false);
	}
}
