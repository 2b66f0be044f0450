/*
 * Downloads an image and shows it as a sprite. Progress is tracked in a static flag that every
 * ImageItem shares and that GalleryLoader reads to show or hide its spinner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ImageItem : MonoBehaviour
{
    public static bool isImageLoaded = false;
    public Image ImageSprite;
    private Texture2D texture;

    public void ShowImage(string ImageUrl)
    {
        if (ImageUrl != null)
        {
            // A coroutine cannot start on an inactive object, so an inactive item skips the
            // download without an error.
            if (gameObject.activeSelf)
            {
                StartCoroutine(LoadImage(ImageUrl));
            }
        }
        else
        {
            Debug.LogError("Image URL Is Empty");
        }
    }

    IEnumerator LoadImage(string url)
    {
        // Reset first so the spinner shows during the download; after a failed download it stays
        // false.
        isImageLoaded = false;
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            isImageLoaded = true;
            texture = www.texture;
            // Uses the whole texture, a centred pivot and 100 pixels per unit.
            ImageSprite.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
        }
        else
        {
            Debug.Log("error: " + www.error);
        }
        www.Dispose();
    }

    void OnDestroy()
    {
        Destroy(ImageSprite.sprite);
        Destroy(texture);
    }
}
