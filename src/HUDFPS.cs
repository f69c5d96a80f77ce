/*
 * Averages the per-frame rates over updateInterval seconds and draws the result as a label: red
 * below 10, yellow below 30, green otherwise.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {
	public float updateInterval			= 0.5F;
	
	private float accum					= 0;
	private int frames					= 0;
	private float timeleft;

	private Color currentColor			= Color.yellow;

	private string fpsText;
	
	void Start() {
		if (!GetComponent<GUIText>()) {
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	
	void Update() {
		timeleft -= Time.deltaTime;
		// A 0.02 s frame at time scale 1 adds 50, so 25 such frames fill 0.5 s and display 50.00
		// FPS.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		if( timeleft <= 0.0 ) {
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);

			fpsText			= format;
			if(fps < 10f)
				currentColor = Color.red;
			else if(fps < 30f)
				currentColor = Color.yellow;
			else
				currentColor = Color.green;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}

	void OnGUI(){
		GUI.color = currentColor;

		GUI.Label(new Rect(150, 0, 100, 50),fpsText);
	}
}
