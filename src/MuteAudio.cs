/*
 * Toggles mute for an audio source from a button, swapping the button sprite and locking the
 * volume slider. Muting copies the level that VolumeControl stored under "VolumeSlider" into
 * "LastSliderValue" and zeroes the source. Unmuting re-enables the slider and restores that saved
 * level. "Volume" records the state as 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteAudio : MonoBehaviour
{
    #region Public Variables
    #region Assinging Components
    public Sprite MuteSprite;
    public Sprite SoundSprite;
    public AudioSource AS;
    #endregion Assigning Components
    #region Assigning Values
    public bool muted = false;
    #endregion Assigning Values
    public Slider volumeSlider;
    #endregion Public Variables

    private void Awake()
    {
        // Awake always resets "Volume" to 1, so the muted state is not kept between runs.
        PlayerPrefs.SetInt("Volume", 1);
    }

    public void OnMouseClicked()
    {
        if (muted == false)
        {
            this.GetComponent<Image>().sprite = MuteSprite;
            muted = true;
            PlayerPrefs.SetInt("Volume", 0);
            PlayerPrefs.SetFloat("LastSliderValue", PlayerPrefs.GetFloat("VolumeSlider"));
            volumeSlider.enabled = false;
            volumeSlider.value = 0.051f;
            AS.volume = 0;
        }
        else
        {
            this.GetComponent<Image>().sprite = SoundSprite;
            muted = false;
            PlayerPrefs.SetInt("Volume", 1);
            volumeSlider.enabled = true;
            // Unmuting sets only the slider value; AS.volume is not set directly here.
            volumeSlider.value = PlayerPrefs.GetFloat("LastSliderValue");
        }
    }
}
