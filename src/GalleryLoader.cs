/*
 * A loading spinner that cycles sprite frames at framesPerSecond while ImageItem.isImageLoaded is
 * false, and hides itself once it turns true.
 */
using UnityEngine;
using UnityEngine.UI;
public class GalleryLoader : MonoBehaviour
{

    public Sprite[] frames;

    public int framesPerSecond = 10;

    public Image imageLoader;

    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ImageItem.isImageLoaded==false)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Picks the frame from elapsed time: at 2.35 s and 10 fps, 23 % 8 frames gives index 7. An
        // empty frames array makes this throw.
        int index = (int)(Time.time * framesPerSecond) % frames.Length;
        imageLoader.sprite = frames[index];
    }
}
