/*
 * Controls the button for one specific sale pack. Each frame the button shows only while IAP is
 * ready and, for the AWP, New and Epic packs, while that pack is not marked -1. Other SKUs only
 * need IAP to be ready. Opening records the SKU in SaleAddition.CurrentSalePack before fading in
 * the sale panel.
 */
using System.Collections.Generic;
using UnityEngine;
using IAP;

public class SaleMonitor2 : MonoBehaviour
{
    public IAPSKU salePack;
    public GameObject goSale;
    public GameObject btnSale;

    void Update()
    {
        bool isVisible = IAPInitialize.IsReady;
        switch (salePack)
        {
        case IAPSKU.SaleAWPPack:
            // -1 is the value SaleAddition uses for a bought pack.
            isVisible = isVisible && (SaleAddition.AWPPack != -1);
            break;
        case IAPSKU.SaleNewPack:
            isVisible = isVisible && (SaleAddition.NewPack != -1);
            break;
        case IAPSKU.SaleEpicPack:
            isVisible = isVisible && (SaleAddition.EpicPack != -1);
            break;
        }
        btnSale.SetActive(isVisible);
    }

    public void showSaleUI()
    {
        // Stored before the panel is activated.
        SaleAddition.CurrentSalePack = salePack;

        NGUITools.SetActive(goSale, true);
        TweenAlpha tween = goSale.GetComponent<TweenAlpha>();
        tween.PlayForward();
    }

    public void OnClick()
    {
        string eventName = "Click Button";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Button Name", salePack.ToString());
        Flurry.logEvent(eventName, param);
    }
}
