/*
 * On enable, passes the cloud response's website to the button, and shows and enables it only when
 * that URL is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LearnMore : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<WebsiteButtonController>().url = SimpleCloudHandler.jsonResponse.website;
        GetComponent<Text>().enabled = !string.IsNullOrEmpty(SimpleCloudHandler.jsonResponse.website);
        GetComponent<Button>().interactable = !string.IsNullOrEmpty(SimpleCloudHandler.jsonResponse.website);
    }
}
