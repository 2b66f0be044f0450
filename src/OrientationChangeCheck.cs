/*
 * When this rect's size changes, as on rotation, the scroller is deactivated and reactivated 0.01
 * seconds later, so its disable and enable handlers run again at the new size.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrientationChangeCheck : MonoBehaviour
{

    public GameObject ScrollerGameobject;

    void OnRectTransformDimensionsChange()
    {
        ScrollerGameobject.SetActive(false);
        // Invoke finds the method by its name string, so renaming ReActiveScrollerObject breaks
        // this call without a compile error.
        Invoke("ReActiveScrollerObject",0.01f);
    }

    public void ReActiveScrollerObject()
    {
        ScrollerGameobject.SetActive(true);
    }

}
