/*
 * Keeps one score, keyed by a tag, in step with ScoringManager and shows it on an optional label.
 * Reads go through RefreshScore on start or enable, while SetScore updates the label and saves
 * straight back.
 */
using UnityEngine;

public class ScoringRequest : MonoBehaviour {
	[SerializeField] string m_scoreTag;
	[SerializeField] int m_defaultValue;
	[SerializeField] UILabel m_DisplayLabel;
	int m_score;
	
	[SerializeField] bool m_refreshOnEnable = true;
	[SerializeField] bool m_refreshOnStart = true;
	[SerializeField] string m_stringFormat = "0";
	
	void Awake () {
		m_score = 0;
	}
	
	void Start () {
		if (m_refreshOnStart) {
			RefreshScore();
		}
	}
	
	void OnEnable () {
		if (m_refreshOnEnable) {
			RefreshScore();
		}
	}
	
	public void RefreshScore () {
		m_score = ScoringManager.getScore( m_scoreTag, m_defaultValue );
		
		if (m_DisplayLabel != null) {
			// With the default format "0", a score of 1234 shows as "1234".
			m_DisplayLabel.text = m_score.ToString(m_stringFormat);
		}
	}
	
	public int GetScore () {
		return m_score;
	}
	
	public void SetScore ( int _value ) {
		m_score = _value;
		
		if (m_DisplayLabel != null) {
			m_DisplayLabel.text = m_score.ToString(m_stringFormat);
		}
		SaveScore();
	}
	
	public void SaveScore () {
		ScoringManager.setScore( m_scoreTag, m_score );
	}
}
