/*
 * Shows a toast on the first MessageBox found in the scene, setting its text and tinting its Image
 * with the UIFade error or success colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    public GameObject toast;

    public static void PumpMessage(string message, bool isError)
    {
        MessageBox messageBox = FindObjectOfType<MessageBox>();
        if (!messageBox)
        {
            Debug.LogError("No message box for: " + message);
            return;
        }

        GameObject toast = messageBox.toast;
        UIFadeComponentData colors = toast.GetComponent<UIFade>().component;

        Text text = toast.GetComponentInChildren<Text>(true);
        text.text = message;

        // Turning the toast off then on re-runs its enable handling even when it is already
        // showing.
        toast.SetActive(false);
        toast.SetActive(true);
        toast.GetComponent<Image>().color = isError ? colors.errorColor : colors.successColor;
    }
}
