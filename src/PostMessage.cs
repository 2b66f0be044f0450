/*
 * Drives sign-in against a web API. On start it either validates a saved token or leaves the login
 * screen up, and DoSignIn posts a JSON body built by LoginController. Both coroutines send a POST
 * with the same client headers, hide the loading indicator when the request finishes, and load
 * MainScene on success. A successful sign-in stores the returned token under "TOKEN", which Start
 * checks on the next launch. The parsed reply is kept in the static login_response, which survives
 * the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PostMessage : MonoBehaviour {

    public Text displayText;
    /// <summary>
    /// Static, so the last parsed reply stays reachable after LoadScene replaces this object.
    /// </summary>
    public static LoginResponse login_response;
    /// <summary>
    /// Read from PlayerPrefs in Start and sent as the AccessToken header in ValidateLogin.
    /// </summary>
    string previous_token;
    public GameObject LoginScreen;
    //Variables
    private string url,validation_url;
    private string jsonStr;

    // Use this for initialization
    void Start () {
        LoginScreen.SetActive(false);

		url= "https://www.shopportal.example/api/auth";
        validation_url = "https://www.shopportal.example/api/validate";
        // PlayerPrefs.GetString returns an empty string for a missing key, so the empty check
        // decides whether a token was saved. With a saved token, the loading indicator stays on
        // while validation runs.
        if (PlayerPrefs.GetString("TOKEN") != null && !PlayerPrefs.GetString("TOKEN").Equals(string.Empty))
        {
            LoginScreen.SetActive(true);
            previous_token= PlayerPrefs.GetString("TOKEN");
            LoginScreen.GetComponent<LoginController>().loading.SetActive(true);
            StartCoroutine(ValidateLogin(validation_url));
        }
        else
        {
            LoginScreen.SetActive(true);
        }
	}


/// <summary>
/// The string s must already be a complete JSON body.
/// </summary>
public void DoSignIn(string s)
{
        LoginScreen.GetComponent<LoginController>().loading.SetActive(true);
        StartCoroutine(SendLogin(url,s));
}


    

    IEnumerator SendLogin(string url,string bodyJsonString)
    {
        Debug.LogError("Logging In");

        var request = new UnityWebRequest(url, "POST");
 
        // The body is sent as raw UTF-8 bytes, so the caller must supply valid JSON.
        byte[] bodyRaw = Encoding.UTF8.GetBytes(bodyJsonString);


        request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        request.uploadHandler.contentType = "application/json";
        request.downloadHandler = new DownloadHandlerBuffer();
        // ValidateLogin repeats these client headers, so a change to one set needs the same change
        // in the other.
        request.SetRequestHeader("X-HLBUILD", "1.2.0.1");
        request.SetRequestHeader("X-HLAPPID", "YOUR_APP_ID");
        request.SetRequestHeader("X-HLCLIENTDEVICE", "WEB");
        request.SetRequestHeader("X-HLLOCALE", "en-US");
        request.SetRequestHeader("X-HLCLIENTOS", "WEB");
        request.SetRequestHeader("X-HLCLIENTAPP", "SHOP");
        request.SetRequestHeader("Content-Type", "application/json");  
        // With chunked transfer off, the body is sent with a fixed Content-Length.
        request.chunkedTransfer = false;


        yield return request.SendWebRequest();
        Debug.LogError("Status Code: " + request.responseCode);
        displayText.text= request.ToString();
        // isNetworkError covers connection failures only; HTTP error codes reach the else branch
        // and its status check.
        if (request.isNetworkError)
        {
            LoginScreen.GetComponent<LoginController>().loading.SetActive(false);
            Debug.Log(request.error);
        }
        else
        {
            LoginScreen.GetComponent<LoginController>().loading.SetActive(false);
            // Only status 200 counts as success; any other code shows the login error object.
            if (request.responseCode == 200)
            {
                login_response = LoginResponse.CreateFromJSON(request.downloadHandler.text);
                Debug.LogError("Token received");
                PlayerPrefs.SetString("TOKEN",login_response.data.token);
                LoginScreen.SetActive(false);
                SceneManager.LoadScene("MainScene");
            }
            else
            {
                LoginScreen.GetComponent<LoginController>().error.SetActive(true);
            }
            Debug.Log("Received " + request.downloadHandler.text.Length + " characters");

        }
        // Dispose frees the native request; no branch exits early, so it runs after every outcome.
        request.Dispose();
    }



    IEnumerator ValidateLogin(string url)
    {
        Debug.LogError("Validation");
        // No upload handler is set, so the POST has no body and the token travels only in the
        // AccessToken header.
        var request = new UnityWebRequest(url, "POST");
       
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("X-HLBUILD", "1.2.0.1");
        request.SetRequestHeader("X-HLAPPID", "YOUR_APP_ID");
        request.SetRequestHeader("X-HLCLIENTDEVICE", "WEB");
        request.SetRequestHeader("X-HLLOCALE", "en-US");
        request.SetRequestHeader("X-HLCLIENTOS", "WEB");
        request.SetRequestHeader("X-HLCLIENTAPP", "SHOP");
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("AccessToken",previous_token);
        request.chunkedTransfer = false;


        yield return request.SendWebRequest();
        Debug.LogError("Status Code: " + request.responseCode);
        displayText.text = request.ToString();
        if (request.isNetworkError)
        {
            Debug.Log(request.error);
            LoginScreen.GetComponent<LoginController>().loading.SetActive(false);
        }
        else
        {
            LoginScreen.GetComponent<LoginController>().loading.SetActive(false);

            Debug.Log("Received " + request.downloadHandler.text.Length + " characters");
            // Unlike SendLogin, this parses the reply whatever the status code, and success needs
            // IsValid to be exactly the string "true".
            login_response = LoginResponse.CreateFromJSON(request.downloadHandler.text);
            Debug.LogError(login_response.data.IsValid);
            if (login_response.data.IsValid.Equals("true"))
            {
                Debug.LogError("Verified User");
                LoginScreen.SetActive(false);
                SceneManager.LoadScene("MainScene");
            }
            else
            {
                // An invalid token leaves the login screen shown for a fresh sign-in, and the
                // saved token stays in PlayerPrefs.
                LoginScreen.SetActive(true);
                Debug.LogError("GoTo Login Screen");
            }
        }
        request.Dispose();
    }
}
