/*
 * Sets the caption at once and downloads the image at the URL into a centred sprite at 100 pixels
 * per unit on the Image. The last texture and sprite are kept so OnDestroy can destroy them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SwipeSnapRectImage : MonoBehaviour
{
    public Image ImageSprite;
    public Text Caption;
    private Texture2D texture;

    public void ShowImage(string url, string caption)
    {
        Caption.text = caption;
        // Only null is turned away; an empty string still starts a download.
        if (url != null)
        {
            StartCoroutine(LoadImage(url));
        }
        else
        {
            Debug.LogError("Image URL Is Empty");
        }
    }

    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            texture = www.texture;
            ImageSprite.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
        }
        else
        {
            Debug.Log("error: " + www.error);
        }
        // The request is disposed on success and on error alike.
        www.Dispose();
    }

    void OnDestroy()
    {
        Destroy(ImageSprite.sprite);
        Destroy(texture);
    }
}
