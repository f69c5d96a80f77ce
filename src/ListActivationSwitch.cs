/*
 * Drives a list of GameObjects as a group: switching all on or off, flipping each one's state, or
 * leaving a single one active and stepping it forward or backward with wrap-around. The
 * Inspector-chosen m_actionOnEnable sets a starting state each time the component is enabled, and
 * index records which target the stepping methods switch off next.
 */
using UnityEngine;

public class ListActivationSwitch : MonoBehaviour
{
	private enum eActionOnEnable { nothing, activateFirst, activateLast, activateAll, activateNone };
	[SerializeField] private GameObject[] m_targets;
	private int index = 0;
	[SerializeField] eActionOnEnable m_actionOnEnable;

	void Awake ()
	{
		index = 0;
	}

	void OnEnable()
	{
		// The value nothing, the enum's default, matches no case and leaves every target as it is.
		switch(m_actionOnEnable)
		{
		case eActionOnEnable.activateAll:
			activateAll(true);
			break;
		case eActionOnEnable.activateNone:
			activateAll(false);
			break;
		case eActionOnEnable.activateFirst:
			activateFirst();
			break;
		case eActionOnEnable.activateLast:
			activateLast();
			break;
		}
	}
	
	public void activateAll(bool _true){
		if(m_targets!=null)
		{
			for(int i=0; i<m_targets.Length; i++)
			{
				m_targets[i].SetActive(_true);
			}
		}
	}

	public void activateAllTrue(){
		activateAll(true);
	}
	
	public void activateAllFalse(){
		activateAll(false);
	}

	/// <summary>
	/// Each target is flipped from its own activeSelf, so a mixed list stays mixed.
	/// </summary>
	public void toggleActivationAll(){
		if(m_targets!=null)
		{
			for(int i=0; i<m_targets.Length; i++)
			{
				m_targets[i].SetActive(!m_targets[i].activeSelf);
			}
		}
	}

	public void activateFirst(){
		activateAll(false);
		if(m_targets!=null && m_targets.Length>0)
		{
			m_targets[0].SetActive(true);
		}
		index = 0;
	}

	public void activateLast(){
		activateAll(false);
		if(m_targets!=null && m_targets.Length>0)
		{
			m_targets[m_targets.Length-1].SetActive(true);
		}
		index = m_targets.Length-1;
	}

	public void moveForward(){
		// With a single target there is nothing to step to, so it is left as is.
		if(m_targets!=null && m_targets.Length>1)
		{
			m_targets[index].SetActive(false);
			// With 3 targets and index 2, (2+1)%3 wraps to 0.
			index = (index+1)%m_targets.Length;
			m_targets[index].SetActive(true);
		}
	}

	public void moveBackward(){
		if(m_targets!=null && m_targets.Length>1)
		{
			m_targets[index].SetActive(false);
			// Adding Length before subtracting keeps the value non-negative: index 0 of 3 gives
			// (0+3-1)%3 = 2.
			index = (index + m_targets.Length - 1)%m_targets.Length;
			m_targets[index].SetActive(true);
		}
	}

}
