/*
 * Publishes in a static field the 1-based page that the sibling ScrollRect shows, counting pages
 * as children of its content.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnapRect : MonoBehaviour
{
    public static int pageNumber;

    private ScrollRect scrollRect;

    void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    void OnEnable()
    {
        UpdatePageNumber();
    }

    void Update()
    {
        UpdatePageNumber();
    }

    void UpdatePageNumber()
    {
        int pageCount = scrollRect.content ? scrollRect.content.childCount : 0;
        // With no content the number is 0, and with a single child it is 1.
        if (pageCount <= 1)
        {
            pageNumber = pageCount;
            return;
        }
        // Example: 5 pages at position 0.6 give round(2.4) = 2, so page 3.
        int page = Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition * (pageCount - 1));
        pageNumber = Mathf.Clamp(page, 0, pageCount - 1) + 1;
    }
}
