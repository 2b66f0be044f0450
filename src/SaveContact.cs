/*
 * Forwards a mouse-down on this object to BusinessListingController.SaveContact, which reads its
 * stored fields.
 */
using UnityEngine;

public class SaveContact : MonoBehaviour
{
    public BusinessListingController controller;

    // Use this for initialization
    void Start()
    {

    }
    public void OnMouseDown()
    {
        controller.SaveContact();
    }
}
