/*
 * Copies the slider's value to the audio source volume and to "VolumeSlider", which MuteAudio
 * reads when muting; Awake seeds that key with 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeControl : MonoBehaviour
{
    public Slider control;
    public AudioSource AS;

    private void Awake()
    {
        PlayerPrefs.SetFloat("VolumeSlider", 1.0f);
    }
    private void OnEnable()
    {
    }

    public void VolumeUpDown()
    {
        PlayerPrefs.SetFloat("VolumeSlider", control.value);
        AS.volume = control.value;
    }
}
