/*
 * Toggles a light effect on a tapped target: the first tap shows the light objects, plays the
 * legacy Animation in ping-pong mode, restarts both Animators and plays the optional sound, and a
 * second tap hides and stops them. Every frame the effect is also shut down while the static
 * _deviceTracked is false or RecordingController._openGallerybool is set, so other code switches
 * it off through those flags alone.
 */
using UnityEngine;

public class LightController : MonoBehaviour {

    private GameObject lumispaSound;
    public static bool _trackerfound = false;
    public GameObject lightObjects;
    public GameObject colliderObject;
	public Animation animController;
    public Animator animControllerLight;
    public Animator bottomLightAnim;

	private AudioSource lumispaAudio;
    public static bool _deviceTracked = true;

    void Start()
    {
        Debug.Log("Light Controller Started");
        // The sound source is optional; if the named object is missing, lumispaAudio stays null
        // and every audio call is skipped.
        lumispaSound = GameObject.Find("LumispaSound");
        if (lumispaSound != null)
        {
            lumispaAudio = lumispaSound.GetComponent<AudioSource>();
            print(lumispaAudio);
        }
        lightObjects.SetActive(false);
        animController.Stop();



        Debug.Log("Light Controller End");
    }

    void OnDisable()
    {
        DisableModelAnimationAndSound();
    }

    void DisableModelAnimationAndSound()
    {
        if (lumispaAudio)
        {
            lumispaAudio.Stop();
        }

        lightObjects.SetActive(false);
        animController.Stop();
        lightObjects.SetActive(false);
    }

    void Update()
    {
        if (!_deviceTracked || RecordingController._openGallerybool)
        {
            print("disable");
            DisableModelAnimationAndSound();
        }
    }

	void OnMouseUp()
	{
        Debug.LogError("Button pressed ");

	    // The gallery flag is cleared first; otherwise Update would switch the effect straight
	    // back off on the next frame.
	    RecordingController._openGallerybool = false;


        if (lightObjects.activeSelf){
			lightObjects.SetActive(false);
			animController.Stop();
			if (lumispaAudio)
			{
				lumispaAudio.Stop();
			}
		}
		else
		{
			if (lumispaAudio)
            {
                Debug.LogError("lumispaAudio is not null");
                lumispaAudio.Play();
            }

			if (lightObjects)
			{
				Debug.Log("lightObjects is not null");
				lightObjects.SetActive(true);
			}

			if (animController)
			{
				Debug.Log("animController is not null");
				animController.Play();
				animController.wrapMode = WrapMode.PingPong;
                
                animControllerLight.Play(0);
			}

            if (bottomLightAnim)
            {
                bottomLightAnim.Play(0);
            }

			print("sound play");
		}




	}

}
