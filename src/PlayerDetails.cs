/*
 * Persists the player's chosen avatar source index under the PlayerDetails group in xDataPrefs.
 */
using System.Security.Cryptography;
using UnityEngine;

public class PlayerDetails
{
    const string index = "PlayerDetails";

    public static int ImageIdx
    {
        get { return xDataPrefs.Get<int>(index, "ImageIdx"); }
        set { xDataPrefs.Set(index, "ImageIdx", value); }
    }
}
