/*
 * Runs the credits scene: after a two-second delay a TweenPosition scrolls creditsContent to the
 * height yToReach over thirty seconds, and its finish message returns the player to MainMenu
 * through the persistent LoadingManager. Once scrolling has started and timeToWaitBeforeExitActive
 * more seconds pass, any key or a mouse release skips to the same exit.
 */
using UnityEngine;
using System.Collections;

public class CreditsManager : MonoBehaviour {

	public GameObject creditsContent;
	public float yToReach;

	public float timeForOneAsset = 2f;
	float timer = -1f;
	public float timeToWaitBeforeExitActive = 5f;
	bool clicked = false;

	private LoadingManager loadingScreen;

	void Start()
	{
		loadingScreen = (LoadingManager)FindObjectOfType(typeof(LoadingManager));
		StartCoroutine("startCredits");
	}

	IEnumerator startCredits()
	{
		yield return new WaitForSeconds(2);
		TweenPosition tween = creditsContent.AddComponent<TweenPosition>();
		tween.from = creditsContent.transform.localPosition;
		tween.to = new Vector3(creditsContent.transform.localPosition.x, yToReach, creditsContent.transform.localPosition.z);
		tween.duration = 30f;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "endCredits";
		timer = Time.time;
	}

	void Update()
	{
		// timer stays -1 until the tween starts, so input is ignored before then; with the default
		// wait of 5, skipping works from about 7 seconds after Start.
		if (timer != -1f)
		{
			if (Time.time - timer >= timeToWaitBeforeExitActive)
			{
				if (Input.GetMouseButtonUp(0))
				{
					endCredits();
				}

				if (Input.anyKeyDown || Input.GetMouseButtonUp(0))
				{
					endCredits();
				}
			}
		}
	}

	void endCredits()
	{
		// The tween's finish message and a click or key press can each reach this, so the flag
		// lets only the first one load the menu.
		if (!clicked)
		{
			clicked = true;
			loadingScreen.resetEvents();
			loadingScreen.LoadScene("MainMenu", false);
		}
	}
}
