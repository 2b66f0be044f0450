/*
 * Reads the username and password from two input fields. When both are non-empty, it builds a JSON
 * sign-in body and hands it to PostMessage.DoSignIn. Update forces portrait orientation every
 * frame while this screen is active, and two methods open the sign-up and password-reset pages in
 * the browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginController : MonoBehaviour {

    public InputField name;
    public InputField pass;
    public PostMessage post_message;
    /// <summary>
    /// PostMessage toggles these: loading during requests, and error on a non-200 sign-in reply.
    /// </summary>
    public GameObject error,loading;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Screen.orientation = ScreenOrientation.Portrait;
	}

    void CheckFieldsFilled()
    {
        if(!name.text.Equals(string.Empty)&&!pass.text.Equals(string.Empty))
        {
            Debug.LogError("Go Ahead");
            string s="{\"data\":{\"locale\":\"en-US\",\"password\":\""+EscapeJson(pass.text)+"\",\"username\":\""+EscapeJson(name.text)+"\"}}";
            post_message.DoSignIn(s);
        }
        else
        {
            Debug.LogError("Error");
        }
    }

    /// <summary>
    /// Backslashes are escaped before quotes so the added escape backslashes are not doubled again;
    /// for example, a"b becomes a\"b.
    /// </summary>
    static string EscapeJson(string value)
    {
        return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    public void LoginClicked()
    {
        CheckFieldsFilled();
    }

    public void OpenSignUp()
    {
        Application.OpenURL("https://accounts.shopportal.example/Account/Create?appId=1&locale=en-US&redirect=https%3a%2f%2fwww.shopportal.example%2f&checkds=1");
    }
    public void OpenForgetPassword()
    {
        Application.OpenURL("https://accounts.shopportal.example/ForgotPassword?appId=1&locale=en-US&redirect=https%3a%2f%2fwww.shopportal.example%2f&checkds=1");
    }
}
