/*
 * Fills a movie listing panel from four strings. It shows the rating and turns the tomato meter
 * percentage into text and a bar fill. The ticket and review buttons are shown only when their
 * links are non-empty, and they open those stored links.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieListingController : MonoBehaviour {

    public Text RatingText;
    public Text TomatoText;
    public Image Bar;
    public GameObject review;
    public GameObject ticket;

    private string rating = string.Empty;
    private string tomatoMeter = string.Empty;
    private string ticketsURL = string.Empty;
    private string rottenURL = string.Empty;

    public void InitializeMovieListing(string rating, string tomatoMeter, string ticketsURL, string rottenURL)
    {
        this.rating = rating;
        this.tomatoMeter = tomatoMeter;
        this.ticketsURL = ticketsURL;
        this.rottenURL = rottenURL;

        GetRating();
        GetTomatoMeterValue();
        ticket.SetActive(!string.IsNullOrEmpty(ticketsURL));
        review.SetActive(!string.IsNullOrEmpty(rottenURL));
    }

    public void GetRating()
    {
        RatingText.text = rating;
    }

    public void GetTomatoMeterValue()
    {
        // An empty meter shows "0%" with an empty bar instead of being parsed.
        if (string.IsNullOrEmpty(tomatoMeter))
        {
            Debug.LogError("Movie listing layer has no tomato meter value at time the trigger was uploaded!");
            TomatoText.text = "0%";
            Bar.fillAmount = 0;
            return;
        }

        // When a percent sign is present, the last character is dropped; for example, "87%"
        // becomes "87".
        if (tomatoMeter.Contains("%"))
        {
            tomatoMeter = tomatoMeter.Substring(0, tomatoMeter.Length - 1);
        }

        TomatoText.text = tomatoMeter + "%";

        // The fill is a fraction from 0 to 1: "87" gives 0.87.
        float fillAmt = float.Parse(tomatoMeter) / 100;
        Bar.fillAmount = fillAmt;
    }

    public void GoToBuyTickets()
    {
        Application.OpenURL(ticketsURL);
    }

    public void GoToRottenTomato()
    {
        Application.OpenURL(rottenURL);
    }
}
