/*
 * On Android only, releasing the Escape key, which Unity reports for the device back button, quits
 * the application.
 */
using UnityEngine;

public class AndroidButtonQuit : MonoBehaviour {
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
         		Application.Quit();
        	}
		}
    }
}
