using System;
using UnityEngine;

/// <summary>
/// Tells a tablet-shaped screen from a phone-shaped one by its aspect ratio.
/// </summary>
public static class Detection
{
    // Tablets are about 4:3 (1.33) and phones 16:9 (1.78) or longer, so 1.5 sits between them.
    const float padAspectLimit = 1.5f;

    /// <summary>
    /// Runs action when the screen is a tablet's and isPad is true, or a phone's and isPad is false.
    /// </summary>
    public static void DetectionDeviceModel(GameObject go, Action action, bool isPad)
    {
        float aspect = (float)Screen.width / Screen.height;
        // A portrait screen is measured the same way as its landscape turn.
        if (aspect < 1)
            aspect = 1 / aspect;

        bool onPad = aspect < padAspectLimit;
        if (onPad == isPad && action != null)
            action();
    }
}
