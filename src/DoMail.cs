/*
 * Forwards a mouse-down on this object to the controller's SendEmail method.
 */
using UnityEngine;

public class DoMail : MonoBehaviour
{
    public BusinessListingController controller;

    // Use this for initialization
    void Start()
    {

    }
    public void OnMouseDown()
    {
        controller.SendEmail();
    }
}
