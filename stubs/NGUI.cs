// Stand-in for the parts of NGUI that the game uses, written for this project (not NGUI's code).
using System;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    /// <summary>
    /// Only stored; NGUI's setter also redraws.
    /// </summary>
    public string text;
}

public class UIProgressBar : MonoBehaviour
{
    float v = 1;
    public float value
    {
        get => v;
        set => v = Mathf.Clamp(value, 0, 1);
    }
}

public static class NGUITools
{
    public static Camera FindCameraForLayer(int layer) =>
        Player.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && (c.cullingMask & 1 << layer) != 0);
}

public class DoNotObfuscateNGUI : Attribute
{
}
