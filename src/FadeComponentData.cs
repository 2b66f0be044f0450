/*
 * Settings that FadeSystem reads and writes: the target renderer, the video supplying the emission
 * map, the current fade, the fade rate and the emission level.
 */
using UnityEngine.Video;
using UnityEngine;

public class FadeComponentData : MonoBehaviour
{

    public MeshRenderer renderer;
    public VideoPlayer videoPlayer;
    public VideoClip videoClip;
    public AudioSource audioPlayer;
    public AudioClip audioClip;
    public float fade;
    public float fadeSpeed;
    public bool useFade = true;
    public float emission = 0.3f;
}
