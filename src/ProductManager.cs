/*
 * Reads per-product settings from a CSV text asset in Resources and pushes them into the Vuforia
 * configuration, cloud recognition, Google Analytics and tutorial components. GetProjectNames
 * lists the sheets, GetProductDescription loads one into a ProductDescription, and Apply writes it
 * into whichever of those components the open scene holds. GetProductDescription must run first,
 * since it sets the shared rows array that GetValue and GetValueAt read. Each value comes from the
 * second or third comma-separated column, chosen by buildStage.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Vuforia;

public class ProductManager : MonoBehaviour
{
    [Tooltip("Is the excel sheet being maintained using the default structured format?")]
    public bool isStructured = true;

    [Tooltip("Check if vuforia's error initialization screen refers to this app.")]
    public bool forceThrowVuforiaLicenseError;

    [Tooltip("Writes the resulted logs to the debug console.")]
    public bool ouputLogs;
    public Plateform plateform;
    public BuildStage buildStage = BuildStage.Production;
    private TextAsset textAsset;
    private string[] rows;


    public string[] GetProjectNames()
    {
        // Reads the Resources folder under Application.dataPath from disk; returns null when the
        // folder has no files, but an empty array when none of them is a .csv.
        string[] files = Directory.GetFiles(Application.dataPath + "/Resources");
        List<string> nameOfProjects = new List<string>();
        if (files.Length > 0)
        {
            for (int i = 0; i < files.Length; i++)
            {
                string extension = Path.GetExtension(files[i]).ToLower();
                string fileName = Path.GetFileNameWithoutExtension(files[i]);

                if (extension == ".csv")
                {
                    nameOfProjects.Add(fileName);
                }
            }

            return nameOfProjects.ToArray();
        }

        Debug.LogError("No project sheet exists in the resources, please add your project sheet.");
        return null;
    }

    public ProductDescription GetProductDescription(string productName)
    {
        // productName is the Resources path without extension, as GetProjectNames returns it; rows
        // keep any trailing carriage return, which GetValueAt strips.
        textAsset = Resources.Load<TextAsset>(productName);
        rows = textAsset.text.Split('\n');

        ProductDescription pd = new ProductDescription();
        // In the structured layout each value sits at a fixed 1-based row, e.g. the product name
        // at row 2, the version at row 4 and the iOS or Android identifier at row 5 or 6;
        // otherwise a label is searched for.
        pd.product_name = isStructured ? GetValueAt(2) : GetValue("application name");
        pd.product_version = isStructured ? GetValueAt(4) : GetValue("version");
        pd.product_identifier = isStructured ? (plateform == Plateform.iOS ? GetValueAt(5) : GetValueAt(6)) : GetValue(plateform == Plateform.iOS ? "ios identifier" : "android identifier");

        if (isStructured)
        {
            pd.vuforia_license_key = GetValueAt(9);
            pd.vuforia_client_access_key = GetValueAt(12);
            pd.vuforia_client_secret_key = GetValueAt(13);
            pd.google_tracking_id = GetValueAt(16);
            pd.trigger_gallery_url = GetValueAt(19);
            pd.register_account_url = GetValueAt(20);
        }
        else
        {
            pd.vuforia_license_key = GetValue("license key");
            pd.vuforia_client_access_key = GetValue("access key");
            pd.vuforia_client_secret_key = GetValue("secret key");
            pd.google_tracking_id = GetValue("tracking id");
            pd.trigger_gallery_url = GetValue("gallery");
            pd.register_account_url = GetValue("register");
        }

        return pd;
    }

    public void Apply(ProductDescription desc)
    {
        VuforiaConfiguration config = Resources.Load<VuforiaConfiguration>("VuforiaConfiguration");
        // When forceThrowVuforiaLicenseError is set, a trailing 0 is appended, altering the key;
        // the key is written both to the loaded asset and to the runtime instance.
        config.Vuforia.LicenseKey = desc.vuforia_license_key + (forceThrowVuforiaLicenseError ? "0" : string.Empty);
        VuforiaConfiguration.Instance.Vuforia.LicenseKey = desc.vuforia_license_key + (forceThrowVuforiaLicenseError ? "0" : string.Empty);

        // Each component is found with FindObjectOfType and skipped if the scene lacks it.
        if (FindObjectOfType<CloudRecoBehaviour>())
        {
            FindObjectOfType<CloudRecoBehaviour>().AccessKey = desc.vuforia_client_access_key;
            FindObjectOfType<CloudRecoBehaviour>().SecretKey = desc.vuforia_client_secret_key;
        }

        if (FindObjectOfType<GoogleAnalyticsV4>())
        {
            FindObjectOfType<GoogleAnalyticsV4>().androidTrackingCode = desc.google_tracking_id;
            FindObjectOfType<GoogleAnalyticsV4>().IOSTrackingCode = desc.google_tracking_id;
            FindObjectOfType<GoogleAnalyticsV4>().otherTrackingCode = desc.google_tracking_id;
            FindObjectOfType<GoogleAnalyticsV4>().productName = desc.product_name;
            FindObjectOfType<GoogleAnalyticsV4>().bundleIdentifier = desc.product_identifier;
            FindObjectOfType<GoogleAnalyticsV4>().bundleVersion = desc.product_version;
            // These three analytics values are fixed here rather than read from the sheet; the
            // timeout is 30 * 60 = 1800.
            FindObjectOfType<GoogleAnalyticsV4>().dispatchPeriod = 5;
            FindObjectOfType<GoogleAnalyticsV4>().sampleFrequency = 100;
            FindObjectOfType<GoogleAnalyticsV4>().sessionTimeout = 30 * 60;
        }

        if (FindObjectOfType<TutorialController>())
        {
            FindObjectOfType<TutorialController>().LibraryURL = desc.trigger_gallery_url;
            FindObjectOfType<TutorialController>().CreateURL = desc.register_account_url;
        }

        if (ouputLogs)
        {
            Debug.Log("Project prepared successfully for most of the requirements.");
            Debug.Log(desc);
        }
    }

    /// <summary>
    /// Matches the label as a case-insensitive substring, so the first row containing it wins. i is
    /// 0-based and GetValueAt is 1-based, so GetValueAt(i + 1) reads the label's own row: a label
    /// in rows[3] returns column 1 or 2 of rows[3]. Keys containing "secret" log as ****; no match
    /// returns null.
    /// </summary>
    string GetValue(string key)
    {
        for (int i = 0; i < rows.Length; i++)
        {
            string row = rows[i].ToLower();

            if (row.Contains(key.ToLower()))
            {
                string result = GetValueAt(i + 1);
                string shown = key.ToLower().Contains("secret") ? "****" : result;
                if (ouputLogs) Debug.Log("[Key: " + key + " | Value: " + shown + " ]");
                return result;
            }
        }

        if (ouputLogs) Debug.LogError("Key: " + key + " could not be found.");
        return null;
    }

    string GetValueAt(int row)
    {
        // GetValueAt(9) reads rows[8]; column 1 holds Production values and column 2 the other
        // stages. A missing row or column throws.
        return rows[row - 1].Split(',')[buildStage == BuildStage.Production ? 1 : 2].Replace("\r", string.Empty).Replace("\n", string.Empty);
    }

}

/// <summary>
/// Holds one product's settings, filled by ProductManager.GetProductDescription and consumed by
/// Apply.
/// </summary>
public class ProductDescription
{
    public string company_name;
    public string product_version;
    public string build;

    public string product_name;
    public string product_identifier;

    public string vuforia_license_key;
    public string vuforia_client_access_key;
    public string vuforia_client_secret_key;

    public string google_tracking_id;

    public string trigger_gallery_url;
    public string register_account_url;

    /// <summary>
    /// Builds the summary Apply logs; a non-empty secret key prints as ****, and a null or empty
    /// one prints as it is.
    /// </summary>
    public override string ToString()
    {
        return "Company Name: " + company_name +
            "\nVersion: " + product_version +
            "\nBuild: " + build +
            "\nProduct Name: " + product_name +
            "\nApplication Identifier: " + product_identifier +
            "\nVuforia License Key: " + vuforia_license_key +
            "\nVuforia Client Access Key: " + vuforia_client_access_key +
            "\nVuforia Client Secret Key: " + (string.IsNullOrEmpty(vuforia_client_secret_key) ? vuforia_client_secret_key : "****") +
            "\nGoogle Tracking ID: " + google_tracking_id +
            "\nTrigger Gallery URL: " + trigger_gallery_url +
            "\nRegister Account URL: " + register_account_url;
    }
}
