/*
 * Deserializes sign-in and validation replies with JsonUtility into a data object holding token
 * and IsValid strings.
 */
using UnityEngine;

[System.Serializable]
public class LoginResponse {

	public FoundData data;
    

    public static LoginResponse CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<LoginResponse>(jsonString);
    }

    [System.Serializable]
    public class FoundData
    {
        public string token;
        public string IsValid;

    }

	

}
