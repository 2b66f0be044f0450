/*
 * Styles and shows one custom button from the parsed response's custom_button_meta. The shape
 * string picks which of four prepared shape objects to activate, and the parsed background colour,
 * text colour and label are applied to it. The wrapper customButton is then shown, and a tap opens
 * the inspector-set url. SetShapeButtonsVisibility hides or shows the graphics of all four shapes,
 * which ExpandController uses while video is full screen.
 */
using UnityEngine;
using UnityEngine.UI;


    public class CustomButtonController : MonoBehaviour
    {
        public string url;
        public GameObject customButton;
        public GameObject CircleButton;
        public GameObject RectangleButton;
        public GameObject SquareButton;
        public GameObject CapsuleButton;

        public void OnMouseDown()
        {
            Application.OpenURL(Utility.ValidateUrl(url));
        }

        /// <summary>
        /// Call only after SimpleCloudHandler.jsonResponse holds a response with custom_button_meta
        /// set.
        /// </summary>
        public void changeShape()
        {
            string shape = SimpleCloudHandler.jsonResponse.custom_button_meta.shape;
            string bgColor = SimpleCloudHandler.jsonResponse.custom_button_meta.bg_color;
            string textColor = SimpleCloudHandler.jsonResponse.custom_button_meta.text_color;
            string bText = SimpleCloudHandler.jsonResponse.custom_button_meta.text;

            // TryParseHtmlString accepts forms such as "#FF0000" or "red"; a string it rejects
            // leaves a white background and black text.
            Color backgroundColor;
            if (!ColorUtility.TryParseHtmlString(bgColor, out backgroundColor))
            {
                backgroundColor = Color.white;
            }
            Color btnTextColor;
            if (!ColorUtility.TryParseHtmlString(textColor, out btnTextColor))
            {
                btnTextColor = Color.black;
            }

            // Matching is exact and case-sensitive: "Circle" or an unknown shape activates no
            // shape, though customButton is still shown below. A null shape throws here.
            if (SimpleCloudHandler.jsonResponse.custom_button_meta.shape.Equals("circle"))
            {
                CircleButton.SetActive(true);
                CircleButton.GetComponent<Image>().color = backgroundColor;
                // GetComponentInChildren also searches the object itself, so the first Text found
                // under the shape gets the label.
                CircleButton.GetComponentInChildren<Text>().text = bText;
                CircleButton.GetComponentInChildren<Text>().color = btnTextColor;
            }

            else if (SimpleCloudHandler.jsonResponse.custom_button_meta.shape.Equals("rectangle"))
            {
                RectangleButton.SetActive(true);
                RectangleButton.GetComponent<Image>().color = backgroundColor;
                RectangleButton.GetComponentInChildren<Text>().text = bText;
                RectangleButton.GetComponentInChildren<Text>().color = btnTextColor;
            }

            else if (SimpleCloudHandler.jsonResponse.custom_button_meta.shape.Equals("square"))
            {
                SquareButton.SetActive(true);
                SquareButton.GetComponent<Image>().color = backgroundColor;
                SquareButton.GetComponentInChildren<Text>().text = bText;
                SquareButton.GetComponentInChildren<Text>().color = btnTextColor;
            }

            else if (SimpleCloudHandler.jsonResponse.custom_button_meta.shape.Equals("oval"))
            {
                CapsuleButton.SetActive(true);
                CapsuleButton.GetComponent<Image>().color = backgroundColor;
                CapsuleButton.GetComponentInChildren<Text>().text = bText;
                CapsuleButton.GetComponentInChildren<Text>().color = btnTextColor;
            }

            customButton.SetActive(true);
        }

        /// <summary>
        /// Toggles the Image and Text components rather than the GameObjects, so the shape chosen
        /// by changeShape stays active and reappears when visible is true again.
        /// </summary>
        public void SetShapeButtonsVisibility(bool visible)
        {
            CircleButton.GetComponent<Image>().enabled = visible;
            CircleButton.GetComponentInChildren<Text>(true).enabled = visible;

            RectangleButton.GetComponent<Image>().enabled = visible;
            RectangleButton.GetComponentInChildren<Text>(true).enabled = visible;

            SquareButton.GetComponent<Image>().enabled = visible;
            SquareButton.GetComponentInChildren<Text>(true).enabled = visible;

            CapsuleButton.GetComponent<Image>().enabled = visible;
            CapsuleButton.GetComponentInChildren<Text>(true).enabled = visible;
        }

        
    }
