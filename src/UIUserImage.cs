/*
 * Avatar widget that shows a Facebook picture, a Game Center picture or a default sprite, selected
 * by the stored PlayerDetails.ImageIdx (0, 1 or 2). Every live instance registers in a static
 * list, so a click or RefreshAll updates all of them together. A click advances the index
 * cyclically and refreshes every widget. When the chosen picture has no texture, a click-driven
 * refresh advances the index again, while a passive refresh falls through to the next available
 * source.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUserImage : MonoBehaviour
{
    public static List<UIUserImage> UIUserImages = new List<UIUserImage>();

    UITexture FBImage;
    UITexture GCImage;
    UISprite DefImage;

    public static Texture Image
    {
        get
        {
            switch (PlayerDetails.ImageIdx)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
            return null;
        }
    }

    #region Awake OnClick OnEnable
    void Awake()
    {
        FBImage = transform.FindChild("Facebook").GetComponent<UITexture>();
        GCImage = transform.FindChild("GameCenter").GetComponent<UITexture>();
        DefImage = transform.FindChild("Default").GetComponent<UISprite>();
        UIUserImages.Add(this);
    }

    void OnDestroy()
    {
        UIUserImages.Remove(this);
    }

    void OnClick()
    {
        PlayerDetails.ImageIdx++;
        // Example: index 2 becomes 3 here and wraps back to 0.
        if (PlayerDetails.ImageIdx > 2)
            PlayerDetails.ImageIdx = 0;

        ClickAll();
    }

    void OnEnable()
    {
        Refresh(false);
    }

    void Refresh(bool isClick)
    {
        // A source counts as available only when mainTexture is set, because the implicit
        // Object-to-bool conversion turns null into false.
        FBImage.enabled = FBImage.mainTexture;
        GCImage.enabled = GCImage.mainTexture;
        ShowImage(isClick);
    }
    #endregion

    void ShowImage(bool isClick)
    {
        switch (PlayerDetails.ImageIdx)
        {
            case 0:
                if (FBImage.enabled)
                {
                    GCImage.enabled = false; DefImage.enabled = false; break;
                }
                else if (isClick)
                {
                    OnClick(); break;
                }
                else goto case 1;
            case 1:
                if (GCImage.enabled)
                {
                    FBImage.enabled = false; DefImage.enabled = false; break;
                }
                else if (isClick)
                {
                    OnClick(); break;
                }
                else goto case 2;
            case 2: FBImage.enabled = false; GCImage.enabled = false; DefImage.enabled = true; break;
        }
    }

    #region Static
    static void ClickAll()
    {
        foreach (var a in UIUserImages)
            a.Refresh(true);
    }
    public static void RefreshAll()
    {
        foreach (var a in UIUserImages)
            a.Refresh(false);
    }
    #endregion
}
