/*
 * Builds a swipeable gallery from a response. Add copies the image URLs and captions into parallel
 * lists and activates the object, Start creates one item and one page marker per image, and Update
 * keeps the title at the current page out of the total. Add must run before the first activation,
 * because Start runs once. Disabling resets the app's content, hides the gallery through the
 * trackable handler and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GalleryManager : MonoBehaviour
{

    private RectTransform itemContent;
    private RectTransform pageContent;

    private List<string> sprites = new List<string>();
    private List<string> names = new List<string>();

    public GameObject itemPrefab;
    public GameObject pagePrefab;
    public Text title;

    SwipeSnapRect swipe;

    private void Awake()
    {
        // The hierarchy is fixed: items go under SnapRect's first child, and page markers go three
        // levels below PageContent; any other layout throws here.
        itemContent = transform.Find("SnapRect").GetChild(0).GetComponent<RectTransform>();
        pageContent = transform.Find("PageContent").GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>();
        swipe = GetComponentInChildren<SwipeSnapRect>();
    }

    void Start()
    {
        title.text = "0 of " + sprites.Count;

        for (int i = 0; i < sprites.Count; i++)
        {
            AddItem(sprites[i], names[i]);
            AddPage();
        }
    }

    void OnDisable()
    {
        ApplicationManager.Instance.ResetContent();
        ApplicationManager.Instance.DefaultEventTrackableHandler.trackablesController.HideGallery();

        Destroy(gameObject);
    }

    void Update()
    {
        if (!swipe.GetContainer()) return;

        swipe.TrackNavigation(sprites.Count);
        // GetCurrentPage is zero-based, so with three images the first one reads "1 of 3".
        title.text = (swipe.GetCurrentPage() + 1) + " of " + sprites.Count;
    }

    public void AddItem(string url, string caption)
    {
        GameObject item = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
        item.transform.SetParent(itemContent);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.GetComponent<SwipeSnapRectImage>().ShowImage(url, caption);
    }

    public void AddPage()
    {
        GameObject page = Instantiate(pagePrefab, Vector3.zero, Quaternion.identity);
        page.transform.SetParent(pageContent);
        page.transform.localScale = Vector3.one;
        page.transform.localPosition = Vector3.zero;
    }

    public void Add(JsonResponse response)
    {
        if (response.gallery == null)
        {
            Debug.Log("Gallery associated with the gallery is null.");
            return;
        }

        sprites.Clear();
        names.Clear();

        for (int i = 0; i < response.gallery.Count; i++)
        {
            sprites.Add(response.gallery[i].imageUrl);
            names.Add(response.gallery[i].imageCaption);
        }

        gameObject.SetActive(true);
    }
}
