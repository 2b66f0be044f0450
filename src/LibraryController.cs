/*
 * Builds a scrollable gallery from the static image list each time the panel is enabled, and tears
 * it down on disable. OnEnable creates one ImageItem prefab per gallery entry and records it in
 * childs. OnDisable destroys those instances, clears the captions and resets the shared
 * image-loaded flag. Each frame, Update reads the page from ScrollSnapRect to show the caption and
 * an "n of total" count, and shows the learn-more button from the full-screen viewer's website
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LibraryController : MonoBehaviour
{
    /// <summary>
    /// Static, so entries filled elsewhere persist across enable cycles; gallery is not cleared on
    /// disable, while galleryCap is.
    /// </summary>
    public static List<string> gallery = new List<string>();
    public static List<string> galleryCap = new List<string>();

    public Transform Content;
    public RectTransform contentPanel;
    public GameObject ImagePrefab;
    public GameObject ScrollerSnapREct;
    public Text Captia;
    public GameObject BackPanel;
    public Text ImageCount;
    public GameObject loader;
    public GameObject LearnMoreButton;
    public FullScreenImageController fullScreenImageController;
    private int counter;

    /// <summary>
    /// Holds the instances created in OnEnable so that OnDisable destroys exactly those.
    /// </summary>
    public List<GameObject> childs = new List<GameObject>();
    void OnEnable()
    {
        childs.Clear();
        for (int i = 0; i < gallery.Count; i++)
        {
            GameObject myImagePrefab = Instantiate(ImagePrefab, ImagePrefab.transform.position, Quaternion.identity);
            myImagePrefab.transform.SetParent(Content);
            // SetParent keeps the world scale by default, so the scale is reset to one after
            // reparenting.
            myImagePrefab.transform.localScale = Vector3.one;
            Debug.Log("On Enable: "+gallery[i]);
            myImagePrefab.GetComponent<ImageItem>().ShowImage(gallery[i]);
            childs.Add(myImagePrefab);
        }
    }

    void OnDisable()
    {
        ImageItem.isImageLoaded = false;
        ImagePrefab.transform.localPosition = Vector3.zero;
        ImagePrefab.SetActive(true);
        for (int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i]);
        }
        galleryCap.Clear();
        Captia.text = " ";
        loader.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        if (fullScreenImageController.isWebsite)
        {
            LearnMoreButton.SetActive(true);
        }
        else
        {
            LearnMoreButton.SetActive(false);
        }

        // Pages are 1-based here: page 1 shows galleryCap[0], and page 0 skips the caption update.
        if(ScrollSnapRect.pageNumber>0)
        {
            if (galleryCap.Count > 0)
                Captia.text = galleryCap[ScrollSnapRect.pageNumber-1];
            
        }
        ImageCount.text = ScrollSnapRect.pageNumber + " of " + gallery.Count;
    }


    public void HidePannel()
    {
        if (BackPanel.activeSelf)
        {
            BackPanel.SetActive(false);
        }
        else
        {
            BackPanel.SetActive(true);
        }
    }
}
