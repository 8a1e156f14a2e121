/*
 * Binds the static GetToken method to an exported function in the native library.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class ADTokenData {
    [DllImport ("native")]
    public static extern bool GetToken(string str);
}
