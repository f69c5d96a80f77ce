/*
 * Shows the SocialManager banner while this object is enabled and removes it when disabled.
 */
using UnityEngine;

public class SocialBannerActivator : MonoBehaviour {

	void OnEnable () {
		SocialManager.Instance.GameLaunched();
	}
	
	void OnDisable()
	{
		SocialManager.Instance.GameFinished();
	}
}
