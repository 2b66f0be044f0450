/*
 * On mouse-down, opens its own inspector-set url after passing it through Utility.ValidateUrl.
 */
using UnityEngine;

public class WebsiteButtonController : MonoBehaviour
{
    public string url;
    public void OnMouseDown()
    {
        Application.OpenURL(Utility.ValidateUrl(url));
    }
}
