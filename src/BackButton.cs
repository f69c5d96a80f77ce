/*
 * Asks for confirmation through a popup before hiding the in-game panel and showing the main menu
 * panel.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	[SerializeField] ObjectActivation	m_ingamePanel;
	[SerializeField] ObjectActivation	m_mainMenuPanel;
	
	[SerializeField]	string	m_popupText;
	[SerializeField]	ConfirmationPopup	m_popup;
	
	public void OnAsk () {
		m_popup.OnOpen(m_popupText, OnConfirm);
		Debug.Log("TODO : translation");
	}
	
	public void OnConfirm () {
		m_ingamePanel.activateFalse();
		m_mainMenuPanel.activateTrue();
	}
}
