/*
 * Forwards a mouse-down on this object to the controller's MakeCall.
 */
using UnityEngine;

public class CallNo : MonoBehaviour
{
    public BusinessListingController controller;

    void Start()
    {

    }
    public void OnMouseDown()
    {
        controller.MakeCall();
    }
}
