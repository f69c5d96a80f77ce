/*
 * Captures the screen area under a container object after this camera renders, saves it as a PNG
 * under persistentDataPath, shows it in previewPic and passes the bytes to
 * ScreenshotManager.SaveExisting. TakeScreenshot only sets a flag, and the capture happens in the
 * next OnPostRender, once the frame has been drawn.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ScreenShotController : MonoBehaviour {

	// ---------------------------------------------------------------------------
	// Unity Editor Objects

	public GameObject														container;
	public GameObject														targetWhenFinished;
	public string																callWhenFinished;
	public GameObject														saveBtn;

	private UISprite														saveBtnBg;
	public UITexture														previewPic;

	private bool																takeIt = false;
	private Texture2D														lastScreenshot;

	// ---------------------------------------------------------------------------
	// Unity methods

	private void Awake() {
		ScreenshotManager.ScreenshotFinishedSaving	+= this.ScreenshotTaken;
		ScreenshotManager.ImageFinishedSaving				+= this.ScreenshotTaken;
	}

	private void OnDestroy() {
		ScreenshotManager.ScreenshotFinishedSaving	-= this.ScreenshotTaken;
		ScreenshotManager.ImageFinishedSaving				-= this.ScreenshotTaken;
	}

	private void OnPostRender() {
		if (!takeIt)
			return;
		takeIt = false;

		// The container's bounds are projected to screen space and rounded to whole pixels;
		// corners at (100.4, 50.6) and (300.2, 250.6) give x 100, y 51, width 200, height 200.
		Vector3 bottomLeft = camera.WorldToScreenPoint(container.renderer.bounds.min);
		Vector3 topRight = camera.WorldToScreenPoint(container.renderer.bounds.max);
		Rect rect = new Rect(
				Mathf.Round(bottomLeft.x),
				Mathf.Round(bottomLeft.y),
				Mathf.Round(topRight.x - bottomLeft.x),
				Mathf.Round(topRight.y - bottomLeft.y));

		int width = (int)rect.width;
		int height = (int)rect.height;

		Texture2D result = new Texture2D(width, height, TextureFormat.RGB24, false);
		result.ReadPixels(rect, 0, 0, false);
		result.Apply();

		string rightNow = System.DateTime.Now.ToString();
		// Slashes, spaces and colons in the local date-time string are replaced so it can sit in a
		// file name.
		rightNow = rightNow.Replace("/", "-").Replace(" ", "_").Replace(":", "-");
		string fname = Application.persistentDataPath + "/Sansoucis_" + rightNow + ".png";
		byte[] bytes = result.EncodeToPNG();
		ES2.SaveRaw(bytes, fname);

		// display the temp screenshot in the save pop up, freeing the previous one
		if (lastScreenshot != null)
			Destroy(lastScreenshot);
		previewPic.mainTexture = result;
		lastScreenshot = result;

		StartCoroutine(ScreenshotManager.SaveExisting(bytes, "/Sansoucis_" + rightNow + ".png", true));
	}

	public void TakeScreenshot() {
		takeIt = true;
	}

	// ---------------------------------------------------------------------------
	// Methods

	public void ScreenshotTaken() {}
}
