/*
 * Declares the shared enums: iPhone models annotated with their screen resolution and pixel
 * density, build stages, and target platforms. iPhoneUnknown covers any resolution not listed.
 */
using UnityEngine;

public enum iPhoneModel {
    iPhone_8,           // Resolution 750x1334 at 326 PPI
    iPhone_8_Plus,      // Resolution 1080x1920 at 401 PPI
    iPhone_X,           // Resolution 2436x1125 at 458 PPI
    iPhone_XS,          // Resolution 1125*2436 at 458 ppi
    iPhone_XS_Max,      // Resolution 1242*2688 at 458 ppi
    iPhone_XS_Max_China,// Resolution 1242*2688 at 458 ppi
    iPhone_XR,          // Resolution 828*1792 at 326 ppi
    iPhoneUnknown       // Unknown resolution
}

public enum BuildStage {
    Development,
    Production
}

public enum Plateform {
    iOS,
    Android
}
