/*
 * Data shape of the response that other scripts read through SimpleCloudHandler.jsonResponse,
 * filled by JsonUtility.FromJson. JSON keys must match the field names exactly, including
 * emalAddress and custom_button_meta. Missing keys leave strings null and numbers zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class JsonResponse
{
    public string english;
    public string spanish;
    public string french;
    public string japanese;
    public string portuguese;
    public string arContentUrl;
    public string type;
    public string url;
    public string action;
    public string aspectRatio;
    public string model;
    public SizeDetails location;
    public CustomButton custom_button_meta;
    public string firstName;
    public string lastName;
    public string phoneNumber;
    public string emalAddress;
    public string linkedInLink;
    public string twitter;

    public string fname;
    public string lname;
    public string company;
    public string businessAddress;
    public string website;
    public string video;
    public string rating;
    public string tomatometer;
    public string ticketsURL;
    public string rtURL;
    public string trigger;
    public string audio;
    public List<GalleryData> gallery;

    /// <summary>
    /// JsonUtility fills only public fields of [Serializable] classes; properties and dictionaries
    /// would stay unset.
    /// </summary>
    public static JsonResponse CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<JsonResponse>(jsonString);
    }

    [Serializable]
    public class SizeDetails
    {
        public float x;
        public float y;
        public float width;
        public float height;
        public float cWidth;
        public float cheight;
        /// <summary>
        /// ImageController rotates the image only when this is nonzero.
        /// </summary>
        public float angle;
    }

    [Serializable]
    public class CustomButton
    {
        public string text;
        public string bg_color;
        public string text_color;
        /// <summary>
        /// CustomButtonController matches "circle", "rectangle", "square" or "oval" exactly.
        /// </summary>
        public string shape;
    }
    [Serializable]
    public class GalleryData
    {
        public string imageUrl;
        public string imageCaption;
        /// <summary>
        /// JsonUtility keeps the gallery list in JSON array order; this value is read separately.
        /// </summary>
        public int order;
    }
}
