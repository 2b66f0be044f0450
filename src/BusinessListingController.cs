/*
 * Holds one scanned card's contact details, set through InitializeBusinessListing, and turns them
 * into platform actions when the small button scripts forward taps. Web links pass through
 * Utility.ValidateUrl before opening, calls use a tel: URI and e-mail a mailto: URI. Saving hands
 * every field to Utility.LaunchContactsActivity.
 */
using UnityEngine;

public class BusinessListingController : MonoBehaviour
{
    public VideoPlayPause videoPlayPause;
    public VideoButtonsController videoButtonsController;

    private string website;
    private string email;
    private string call;
    private string linked;
    private string twitter;
    private string firstName;
    private string lastName;
    private string company;

    /// <summary>
    /// Every field stays null until this runs, so it must be called before any button action.
    /// </summary>
    public void InitializeBusinessListing(string website, string mail, string call, string linked, string twitter, string firstName, string lastName, string company)
    {
        this.website = website;
        this.email = mail;
        this.call = call;
        this.linked = linked;
        this.twitter = twitter;
        this.firstName = firstName;
        this.lastName = lastName;
        this.company = company;
    }

    public void OpenBusinessWebsite()
    {
        Application.OpenURL(Utility.ValidateUrl(website));
    }

    public void OpenLinkedin()
    {
        Application.OpenURL(Utility.ValidateUrl(linked));
    }

    public void OpenTwitter()
    {
        Application.OpenURL(Utility.ValidateUrl(twitter));
    }

    public void MakeCall()
    {
        Application.OpenURL("tel:" + call);
    }
    public void SaveContact()
    {
        Utility.LaunchContactsActivity(call, email, twitter, linked, website, firstName, lastName, company);
    }
    public void SendEmail()
    {
        string subject = MyEscapeURL("Issue Report- App Name -" + Application.productName + "-App Version-" + Application.version + "-OS-" + SystemInfo.operatingSystem + "-Model-" + SystemInfo.deviceModel);
        string body = MyEscapeURL("Type Your Issue Here.\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________");
        // The mailto link carries only the stored address, with empty subject and body parameters.
        Application.OpenURL("mailto:" + email + "?subject=" + "" + "&body=" + "");
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
