/*
 * Starts a camera feed for QR scanning with Vuforia disabled and creates a ZXing barcode reader;
 * disabling stops and destroys the feed, and QuitScanning returns through
 * QRController.StopScanning.
 */
using UnityEngine;
using ZXing;
using UnityEngine.UI;
using Vuforia;

public class Reading : MonoBehaviour {
	WebCamTexture camTexture;
	IBarcodeReader barcodeReader;
	public Text resultText;
	Rect screenRect;
	public RawImage plane;
	Texture2D tex;
	// Use this for initialization
	void Start () {
		VuforiaBehaviour.Instance.enabled = false;
		screenRect = new Rect(0, 0, Screen.width, Screen.height);

		// Takes the first listed camera, requesting 480 by 640 at 30 fps.
		camTexture = new WebCamTexture(WebCamTexture.devices[0].name, 480, 640, 30);

		if (camTexture != null) {
			camTexture.Play ();
		}
		barcodeReader = new BarcodeReader();
	}
	void Update() {
		plane.texture = camTexture;
		Result result = barcodeReader.Decode (camTexture.GetPixels32 (), camTexture.width, camTexture.height);
		if (result != null) {
			resultText.text = result.Text;
		}
	}

	void OnDisable()
	{
		camTexture.Stop ();
		Destroy(camTexture);
	}

	public void QuitScanning()
	{
		camTexture.Stop ();
		QRController.Instance.StopScanning ();
	}


}
