/*
 * Maps SystemInfo.deviceModel to an iPhoneModel value by comparing it with a fixed set of hardware
 * identifier strings, and logs the matched model name. Several models have two identifiers that
 * map to the same value. Any identifier not listed, including every non-iPhone device, returns
 * iPhoneUnknown without logging.
 */
using UnityEngine;

public class DeviceInfo
{
    public static iPhoneModel GetiPhone()
    {
        // The comparisons are exact and case-sensitive, so each new identifier needs its own
        // branch.
        if (SystemInfo.deviceModel == "iPhone10,1" || SystemInfo.deviceModel == "iPhone10,4")
        {
            Debug.Log("Model: iPhone 8");
            return iPhoneModel.iPhone_8;
        }

        else if (SystemInfo.deviceModel == "iPhone10,2" || SystemInfo.deviceModel == "iPhone10,5")
        {
            Debug.Log("Model: iPhone 8 Plus");
            return iPhoneModel.iPhone_8_Plus;
        }

        else if (SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6")
        {
            Debug.Log("Model: iPhone X");
            return iPhoneModel.iPhone_X;
        }

        else if (SystemInfo.deviceModel == "iPhone11,2")
        {
            Debug.Log("Model: iPhone XS");
            return iPhoneModel.iPhone_XS;
        }

        else if (SystemInfo.deviceModel == "iPhone11,4")
        {
            Debug.Log("Model: iPhone XS Max");
            return iPhoneModel.iPhone_XS_Max;

        }

        else if (SystemInfo.deviceModel == "iPhone11,6")
        {
            Debug.Log("Model: iPhone XS Max China");
            return iPhoneModel.iPhone_XS_Max_China;
        }

        else if (SystemInfo.deviceModel == "iPhone11,8")
        {
            Debug.Log("Model: iPhone XR");
            return iPhoneModel.iPhone_XR;
        }
        else return iPhoneModel.iPhoneUnknown;
    }
}
