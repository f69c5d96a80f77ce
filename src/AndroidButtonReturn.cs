/*
 * On Android, releasing the back button (read as Escape) runs the onPress delegates of the
 * UIEventTrigger on this same GameObject, as if it were pressed.
 */
using UnityEngine;

public class AndroidButtonReturn : MonoBehaviour {
	private UIEventTrigger eventTrigger;
	void Awake()
	{
	 	eventTrigger = gameObject.GetComponent<UIEventTrigger>();
	}
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
        	if (Input.GetKeyUp(KeyCode.Escape))
			{
				EventDelegate.Execute(eventTrigger.onPress);
        	}
		}
    }
}
