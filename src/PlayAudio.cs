/*
 * Toggles play and pause of an audio source from a button. The button sprite, an ImageAnimation
 * and the paused flag on the source's AudioController are kept in step with this object's own
 * paused field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAudio : MonoBehaviour
{
    #region Public Variables
    #region Assinging Components
    public Sprite PauseMat;
    public Sprite PlayMat;
    public AudioSource AS;
    public ImageAnimation animationController;
    #endregion Assigning Components
    #region Assigning Values
    private bool paused;
    #endregion Assigning Values
    #endregion Public Variables

    void OnEnable()
    {
        if (paused == false)
        {
            this.GetComponent<Image>().sprite = PauseMat;
        }
        else
        {
            this.GetComponent<Image>().sprite = PlayMat;
        }
    }
    /// <summary>
    /// Disabling always resets to the playing state, so the next OnEnable shows the pause sprite
    /// again and the animation runs.
    /// </summary>
    void OnDisable()
    {
        paused = false;
        animationController.enabled = true;
        AS.gameObject.GetComponent<AudioController>().paused = false;
    }
    public void OnMouseClicked()
    {
        if (paused == false)
        {
            // The animation is disabled on pause and re-enabled on play, so it runs only while the
            // audio plays.
            animationController.enabled = false;
            AS.Pause();
            this.GetComponent<Image>().sprite = PlayMat;
            AS.gameObject.GetComponent<AudioController>().paused = true;
            paused = true;
        }
        else
        {
            animationController.enabled = true;
            AS.Play();
            this.GetComponent<Image>().sprite = PauseMat;
            AS.gameObject.GetComponent<AudioController>().paused = false;
            paused = false;
        }
    }
}
