/*
 * Shop list built on IAPItemsBase. It lays out the NGUI grid after every query, turns purchase and
 * restore results into alerts and Flurry events, and grants rewards when a purchase succeeds or is
 * restored.
 */
using IAP;
using System.Collections.Generic;
using UnityEngine;

public class IAPItems : IAP.IAPItemsBase
{
    public UIGrid iapGrid;
    public UIScrollView scrollView;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestory()
    {
        base.OnDestory();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void QueryInventoryFinished(bool success, string error)
    {
        // Lays out the grid whether the query succeeded or failed.
        RePosition();
    }

    protected override void PurchaseFinished(bool success, int code, string error, IAPItemBase item)
    {
        UIMessage.HideProgressing();

        if (success)
        {
            string key = "IAP Succeed";
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("IAP Name", item.Info.Details.Title);
            Flurry.logEvent(key, dict);
            // OnPurchased runs from the callback handed to the alert, not straight away.
            UIMessage.ShowAlert(string.Format(Localization.Get("IAPPurcahseSucceed"), item.Info.Details.Title), () =>
            {
                OnPurchased(item);
            }, true);
        }
        else if(code == -10000)
        {
            // Code -10000 takes this branch: it is logged as a cancel and no alert is shown.
            string key = "IAP Cancel";
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("IAP Name", item.Info.Details.Title);
            Flurry.logEvent(key, dict);
        }
        else
        {
            // The failure key includes the item title, and the code and message go in as
            // parameters.
            string key = string.Format("IAP Failed：{0}", item.Info.Details.Title);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Error Code", code.ToString());
            dict.Add("Error Msg", error);
            Flurry.logEvent(key, dict);
            UIMessage.ShowAlert("IAPPurchaseFailed", null, false);
        }
    }

    protected override void RestoreFinished(bool success, string error)
    {
        UIMessage.HideProgressing();
        UIMessage.ShowDropDownMessage(success ? "msg-restore-succeed" : "msg-restore-failed", null, false);

    }

    protected override void TransactionRestored(IAPItemBase item)
    {
        // Restored transactions grant rewards through the same path as new purchases.
        OnPurchased(item);
    }

    private void OnPurchased(IAPItemBase item)
    {
        // DoubleCoins and RemoveAds set a GameController flag and hide their shop item.
        if (item.SKU == IAPSKU.DoubleCoins)
        {
            GameController.DoubleCoins = true;
            item.gameObject.SetActive(false);
        }
        else if (item.SKU == IAPSKU.RemoveAds)
        {
            GameController.RemoveAds = true;
            item.gameObject.SetActive(false);
        }
        else
        {
            //general items
            int addCoins = Utils.GetNumbricInString(item.Info.Details.Title) * (SaleAddition.IsPaid ? 1 : 2);
            // The amount is the number parsed from the title, doubled until the first general
            // purchase sets SaleAddition.IsPaid: a title yielding 100 adds 200 the first time and
            // 100 after that.
            GameController.PlusOrMinusPlayerDiamond(addCoins);
            SaleAddition.IsPaid = true;
        }

        // Lays the grid out again because an item may have been hidden.
        RePosition();
    }

    private void RePosition()
    {
        iapGrid.Reposition();
        scrollView.ResetPosition();
    }
}
