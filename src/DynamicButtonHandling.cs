/*
 * Shows a contact button for each detail present in the parsed card response and lays out the
 * active buttons in fixed rows. On every enable it activates the phone, address, e-mail, LinkedIn
 * and Twitter buttons whose values are present and counts them. It always shows the save-contact
 * button, then places the active children of this transform by that count. The placement uses UI
 * RectTransform positions if this object has a RectTransform, and 3D local positions otherwise.
 * The position tables follow the hierarchy order of the active children, not which detail each
 * button stands for.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicButtonHandling : MonoBehaviour
{
    /// <summary>
    /// Set to this transform on enable; its children are the buttons that get laid out.
    /// </summary>
    private Transform buttonsParent;

    [Header("Buttons")]
    public GameObject mapBtn;
    public GameObject linkedinBtn;
    public GameObject phonebtn;
    public GameObject mailBtn;
    public GameObject twitterBtn;
    public GameObject ContactSaveBtn;

    private void OnEnable()
    {
        buttonsParent = transform;
        SetButtons();
    }

    /// <summary>
    /// Returns false for null or empty strings; any other string, including one of only whitespace,
    /// counts as present.
    /// </summary>
    private bool IsValid(string value)
    {
        if (value != null && value != string.Empty && value != "" && value.Length > 0)
            return true;

        return false;
    }

    /// <summary>
    /// Activates or hides each detail button as a side effect and returns how many detail buttons
    /// it activated, from 0 to 5. The save button is shown but not counted.
    /// </summary>
    private int GetValidButtons()
    {
        int numberToReturn = 0;

        // Because save-contact is always active, the layout methods see one more active button
        // than the returned count.
        ContactSaveBtn.SetActive(true);

        // Reads the static SimpleCloudHandler.jsonResponse, so a response must already be parsed
        // into it before this object is enabled.
        if (IsValid(SimpleCloudHandler.jsonResponse.phoneNumber))
        {
            phonebtn.SetActive(true);
            numberToReturn++;
        }

        else
            phonebtn.SetActive(false);

        if (IsValid(SimpleCloudHandler.jsonResponse.businessAddress))
        {
            mapBtn.SetActive(true);
            numberToReturn++;
        }
        else
            mapBtn.SetActive(false);

        if (IsValid(SimpleCloudHandler.jsonResponse.emalAddress))
        {
            mailBtn.SetActive(true);
            numberToReturn++;
        }
        else
            mailBtn.SetActive(false);

        if (IsValid(SimpleCloudHandler.jsonResponse.linkedInLink))
        {
            linkedinBtn.SetActive(true);
            numberToReturn++;
        }
        else
            linkedinBtn.SetActive(false);

        if (SimpleCloudHandler.jsonResponse.twitter != null && IsValid(SimpleCloudHandler.jsonResponse.twitter))
        {
            twitterBtn.SetActive(true);
            numberToReturn++;
        }
        else
            twitterBtn.SetActive(false);

        return numberToReturn;
    }

    /// <summary>
    /// Collects the active children in hierarchy order and gives each a local position from a table
    /// keyed by n, the detail count, so n + 1 buttons are placed. For n = 2, three buttons sit at x
    /// = .3, 0 and -.3, all at z = .7.
    /// </summary>
    private void Translate3DButtons(int n)
    {
        List<GameObject> buttons = new List<GameObject>();

        for (int i = 0; i < buttonsParent.childCount; i++)
            if (buttonsParent.GetChild(i).gameObject.activeSelf)
                buttons.Add(buttonsParent.GetChild(i).gameObject);


        // Counts 1 to 3 form one row at z = .7, and 4 and 5 put the last one or two buttons in a
        // second row at z = 1. With n = 0 no branch matches, so the lone save button stays where
        // it is.
        if (n == 1)
        {
            buttons[0].transform.localPosition = new Vector3(.15f, 0f, .7f);
            buttons[1].transform.localPosition = new Vector3(-.15f, 0f, .7f);
        }
        else if (n == 2)
        {
            buttons[0].transform.localPosition = new Vector3(.3f, 0f, .7f);
            buttons[1].transform.localPosition = new Vector3(0f, 0f, .7f);
            buttons[2].transform.localPosition = new Vector3(-.3f, 0f, .7f);
        }
        else if (n == 3)
        {
            buttons[0].transform.localPosition = new Vector3(.45f, 0f, .7f);
            buttons[1].transform.localPosition = new Vector3(.15f, 0f, .7f);
            buttons[2].transform.localPosition = new Vector3(-.15f, 0f, .7f);
            buttons[3].transform.localPosition = new Vector3(-.45f, 0f, .7f);
        }
        else if (n == 4)
        {
            buttons[0].transform.localPosition = new Vector3(.45f, 0f, .7f);
            buttons[1].transform.localPosition = new Vector3(.15f, 0f, .7f);
            buttons[2].transform.localPosition = new Vector3(-.15f, 0f, .7f);
            buttons[3].transform.localPosition = new Vector3(-.45f, 0f, .7f);

            buttons[4].transform.localPosition = new Vector3(0f, 0f, 1f);
        }
        else if (n == 5)
        {
            buttons[0].transform.localPosition = new Vector3(.45f, 0f, .7f);
            buttons[1].transform.localPosition = new Vector3(.15f, 0f, .7f);
            buttons[2].transform.localPosition = new Vector3(-.15f, 0f, .7f);
            buttons[3].transform.localPosition = new Vector3(-.45f, 0f, .7f);

            buttons[4].transform.localPosition = new Vector3(.15f, 0f, 1f);
            buttons[5].transform.localPosition = new Vector3(-.15f, 0f, 1f);
        }
    }

    /// <summary>
    /// Same scheme on a canvas. For n = 3, four buttons sit in one row at x = -450, -150, 150 and
    /// 450. For n = 5, the top row is at y = 180 and the last two buttons move to a second row at y
    /// = -70.
    /// </summary>
    private void Translate2DButtons(int n)
    {
        List<GameObject> buttons = new List<GameObject>();

        for (int i = 0; i < buttonsParent.childCount; i++)
            if (buttonsParent.GetChild(i).gameObject.activeSelf)
                buttons.Add(buttonsParent.GetChild(i).gameObject);


        // Needs at least n + 1 active children; any beyond that keep their existing positions.
        if (n == 1)
        {
            buttons[0].GetComponent<RectTransform>().localPosition = new Vector3(-150f, 0f, 0f);
            buttons[1].GetComponent<RectTransform>().localPosition = new Vector3(150f, 0f, 0f);
        }
        else if (n == 2)
        {
            buttons[0].GetComponent<RectTransform>().localPosition = new Vector3(-250f, 0f, 0f);
            buttons[1].GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            buttons[2].GetComponent<RectTransform>().localPosition = new Vector3(250f, 0f, 0f);
        }
        else if (n == 3)
        {
            buttons[0].GetComponent<RectTransform>().localPosition = new Vector3(-450f, 0f, 0f);
            buttons[1].GetComponent<RectTransform>().localPosition = new Vector3(-150f, 0f, 0f);
            buttons[2].GetComponent<RectTransform>().localPosition = new Vector3(150f, 0f, 0f);
            buttons[3].GetComponent<RectTransform>().localPosition = new Vector3(450f, 0f, 0f);
        }
        else if (n == 4)
        {
            buttons[0].GetComponent<RectTransform>().localPosition = new Vector3(-450f, 180f, 0f);
            buttons[1].GetComponent<RectTransform>().localPosition = new Vector3(-150f, 180f, 0f);
            buttons[2].GetComponent<RectTransform>().localPosition = new Vector3(150f, 180f, 0f);
            buttons[3].GetComponent<RectTransform>().localPosition = new Vector3(450f, 180f, 0f);

            buttons[4].GetComponent<RectTransform>().localPosition = new Vector3(0f, -70f, 0f);
        }
        else if (n == 5)
        {
            buttons[0].GetComponent<RectTransform>().localPosition = new Vector3(-450f, 180f, 0f);
            buttons[1].GetComponent<RectTransform>().localPosition = new Vector3(-150f, 180f, 0f);
            buttons[2].GetComponent<RectTransform>().localPosition = new Vector3(150f, 180f, 0f);
            buttons[3].GetComponent<RectTransform>().localPosition = new Vector3(450f, 180f, 0f);

            buttons[4].GetComponent<RectTransform>().localPosition = new Vector3(-150f, -70f, 0f);
            buttons[5].GetComponent<RectTransform>().localPosition = new Vector3(150f, -70f, 0f);
        }
    }

    /// <summary>
    /// Runs on each OnEnable and may be called again to redo the layout. The RectTransform check
    /// picks the 2D table for UI layouts and the 3D table otherwise.
    /// </summary>
    public void SetButtons()
    {
        if (GetComponent<RectTransform>() != null)
            Translate2DButtons(GetValidButtons());
        else
            Translate3DButtons(GetValidButtons());
    }
}
