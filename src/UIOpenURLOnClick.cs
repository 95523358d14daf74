/*
 * Opens the configured address in the platform browser on click.
 */
using UnityEngine;

public class UIOpenURLOnClick : MonoBehaviour
{
    public string url;
    void OnClick()
    {
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }

    }
}
