/*
 * Switches a YoutubePlayer between full screen with controls and embedded without them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpandController : MonoBehaviour {
    public YoutubePlayer player;

    private void OnMouseDown()
    {
        player.isFullScreen = true;
        player.showPlayerControls = true;
    }

    /// <summary>
    /// This path also hides the custom shape buttons through the application manager's trackables
    /// controller; OnUnExpand does not show them again.
    /// </summary>
    public void OnSpriteMouseDown()
    {
        player.isFullScreen = true;
        player.showPlayerControls = true;
        Debug.Log("Youtube Expanded!");
        ApplicationManager.Instance.TrackablesEventController.customButtonsController.SetShapeButtonsVisibility(false);
    }

    public void OnUnExpand()
    {
        player.isFullScreen = false;
        player.showPlayerControls = false;
    }
}
