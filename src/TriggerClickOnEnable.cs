/*
 * Fires the assigned NGUI trigger's click handlers whenever this object is enabled.
 */
using UnityEngine;

public class TriggerClickOnEnable : MonoBehaviour {

	[SerializeField]
	private UIEventTrigger m_NGUITrigger;
	
	void OnEnable()
	{
		UIEventTrigger.current = m_NGUITrigger;
		EventDelegate.Execute(m_NGUITrigger.onClick);
	}
}
