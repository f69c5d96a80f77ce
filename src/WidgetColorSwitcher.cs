/*
 * Cycles a UI widget on this GameObject through a list of colours, wrapping to the first after the
 * last.
 */
using UnityEngine;

public class WidgetColorSwitcher : MonoBehaviour {
	[SerializeField] Color[] m_colors;
	
	int m_colorIndex;
	UIWidget m_anyWidget;
	
	[SerializeField] bool m_setColorOnStart = true;
	
	void Awake () {
		// Starts at -1 so that the first Toggle applies colour 0.
		m_colorIndex = -1;
		m_anyWidget = GetComponent<UIWidget>();
	}
	
	void Start () {
		if (m_setColorOnStart) {
			Toggle();
		}
	}
	
	public void Reset () {
		m_colorIndex = -1;
		Toggle();
	}
	
	public void Toggle () {
		if (m_colors != null && m_colors.Length > 0 && m_anyWidget != null) {
			++m_colorIndex;
			if (m_colorIndex >= m_colors.Length) {
				m_colorIndex = 0;
			}
			m_anyWidget.color = m_colors[m_colorIndex];
		}
	}
}
