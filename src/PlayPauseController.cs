/*
 * Toggles playback of the player's video from either a 3D mesh button or a 2D UI image, and swaps
 * the button's look to match. OnEnable sets both looks from the current playing state. Each click
 * handler shows the icon for the new state, then pauses or plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPauseController : MonoBehaviour {

    public YoutubePlayer player;
    public Material PlayMaterial, PauseMaterial;
    public Sprite PlaySprite, PauseSprite;
    public Image PlayButton2D;

    private void OnEnable()
    {
        if (player.videoPlayer.isPlaying)
        {
            GetComponent<MeshRenderer>().material = PauseMaterial;
            PlayButton2D.sprite = PauseSprite;
        }
        else
        {
            GetComponent<MeshRenderer>().material = PlayMaterial;
            PlayButton2D.sprite = PlaySprite;
        }
    }

    /// <summary>
    /// Unity calls OnMouseDown only for objects with a collider; it updates only the mesh material,
    /// so the 2D sprite stays as it is until OnEnable runs again.
    /// </summary>
    private void OnMouseDown()
    {
        if (player.videoPlayer.isPlaying)
        {
            GetComponent<MeshRenderer>().material = PlayMaterial;
            player.videoPlayer.Pause();
        }
        else
        {
            GetComponent<MeshRenderer>().material = PauseMaterial;
            player.videoPlayer.Play();
        }
    }

    /// <summary>
    /// Updates only the sprite, not the mesh material.
    /// </summary>
    public void OnSpriteMouseDown()
    {
        if (player.videoPlayer.isPlaying)
        {
            PlayButton2D.sprite = PlaySprite;
            player.videoPlayer.Pause();
        }
        else
        {
            PlayButton2D.sprite = PauseSprite;
            player.videoPlayer.Play();
        }
    }
}
