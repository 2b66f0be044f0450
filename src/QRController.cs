/*
 * Switches between AR and QR scanning: QRScanning disables the Vuforia behaviour and loads the
 * QRScanning scene, and StopScanning destroys this singleton and the ApplicationManager singleton
 * before loading MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using UnityEngine.UI;

public class QRController : GenericSingletonClass<QRController>
{
	WebCamTexture camTexture;
	Rect screenRect;
	public Image ToggleBtn;
	public Sprite on;
	public Sprite off;
	public CloudRecoBehaviour cloudrec;
	public VuforiaBehaviour beh;

	bool scanning;
	// Use this for initialization
	void Start () {

	}
	public void QRScanning()
	{
		beh.enabled = false;
		SceneManager.LoadScene("QRScanning");
	}

	public void StopScanning()
	{
		Destroy(Instance.gameObject);
		Destroy(ApplicationManager.Instance.gameObject);
		SceneManager.LoadScene("MainScene");
	}
}
