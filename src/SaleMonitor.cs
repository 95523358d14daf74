/*
 * Shows either the sale entry or the original title, checking every frame whether IAP is ready and
 * a combo pack remains. Only the first instance is kept and reachable through the static
 * ShowSaleUI. showSaleUI opens the sale panel with a fade-in tween.
 */
using System.Collections.Generic;
using UnityEngine;
using IAP;

public class SaleMonitor : MonoBehaviour
{
    public GameObject goSale;
    public GameObject orginTitle;
    private GameObject go;
    private static SaleMonitor instance;

    void Awake()
    {
        // A later instance removes only this component, not its GameObject, and skips the child
        // lookup.
        if (instance)
        {
            Destroy(this);
            return;
        }
        else
        {
            instance = this;
        }

        // The child must be named "SaleMonitor"; otherwise FindChild returns null and reading
        // gameObject throws.
        go = transform.FindChild("SaleMonitor").gameObject;

    }

    void Update()
    {
        // HasSalePack is read every frame, so pruning and saving of the pack queue can happen
        // here.
        bool isVisible = (IAPInitialize.IsReady && SaleAddition.HasSalePack);
        go.SetActive(isVisible);
        orginTitle.SetActive(!isVisible);
    }

    public void showSaleUI()
    {
        if (IAPInitialize.IsReady && SaleAddition.HasSalePack)
        {
            // Set to Undefined, in contrast to SaleMonitor2, which stores its specific SKU.
            SaleAddition.CurrentSalePack = IAPSKU.Undefined;

            NGUITools.SetActive(goSale, true);
            NGUITools.SetActive(orginTitle, false);
            TweenAlpha tween = goSale.GetComponent<TweenAlpha>();
            tween.PlayForward();
        }
    }

    public static void ShowSaleUI()
    {
        // Requires an instance to have run Awake first; before that, instance is null.
        instance.showSaleUI();
    }

    public void OnClick()
    {
        string eventName = "Click Button";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Button Name", "Sale Package");
        Flurry.logEvent(eventName, param);
    }
}
