/*
 * Reports the 0-based page nearest the sibling ScrollRect's horizontal position, using a page
 * count handed in through TrackNavigation rather than read from the content; GetContainer tells
 * whether the ScrollRect and its content exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeSnapRect : MonoBehaviour
{
    private ScrollRect scrollRect;
    private int pageCount;

    void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    public bool GetContainer()
    {
        return scrollRect && scrollRect.content;
    }

    public void TrackNavigation(int pageCount)
    {
        this.pageCount = pageCount;
    }

    public int GetCurrentPage()
    {
        // Zero or one page returns 0 without reading the ScrollRect.
        if (pageCount <= 1)
        {
            return 0;
        }
        int page = Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition * (pageCount - 1));
        return Mathf.Clamp(page, 0, pageCount - 1);
    }
}
