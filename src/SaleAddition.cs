/*
 * Handles promotional in-app purchases as static state stored in xDataPrefs. It launches purchases
 * through IAPInitialize, logs outcomes to Flurry, and grants pack contents. The static constructor
 * subscribes OnRestore and builds PackQueue, a rotating list of combo sale packs, from the saved
 * comma list. On first run it builds the list from the packs not yet marked -1 instead. A pack
 * counts as bought when its stored value is -1 or its guns are already owned. HasSalePack prunes
 * bought packs from the queue, and Purchase grants contents through OnPurchase after the success
 * alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using IAP;

public class SaleAddition
{
    /// <summary>
    /// Runs once, before the first member access. Restore events are handled from that point on.
    /// </summary>
    static SaleAddition()
    {
        Debug.Log("SaleAddition.");
        IAPInitialize.OnTransactionRestored += OnRestore;

        PackQueue = new Queue<IAPSKU>();
        // With no saved list, the queue is seeded in a fixed order: SalePack1, SalePack2,
        // SaleNewPack, SaleEpicPack. Packs already reading -1 are skipped.
        if (Packs == null)
        {
            if (Pack1 != -1)
            {
                PackQueue.Enqueue(IAPSKU.SalePack1);
            }

            if (Pack2 != -1)
            {
                PackQueue.Enqueue(IAPSKU.SalePack2);
            }

            if (NewPack != -1)
            {
                PackQueue.Enqueue(IAPSKU.SaleNewPack);
            }

            if (EpicPack != -1)
            {
                PackQueue.Enqueue(IAPSKU.SaleEpicPack);
            }
        }
        else if (Packs != string.Empty)
        {
            // Reads the format written by StorePackQueue: each integer is cast back to IAPSKU in
            // saved order. A non-integer entry makes int.Parse throw.
            string[] packs = Packs.Split(new char[] {','});
            foreach (string pack in packs)
            {
                PackQueue.Enqueue((IAPSKU) int.Parse(pack));
            }
        }
    }

    #region OneTimePack

    public static bool IsPaid
    {
        // Defaults to false when the key is absent. The setter saves immediately.
        get { return xDataPrefs.Get<bool>("IsPaid", false); }
        set
        {
            xDataPrefs.Set("IsPaid", value);
            xDataPrefs.Save();
        }
    }

    public static void FirstPay()
    {
        if (!IsPaid)
        {
            UIMessage.ShowDropDownMessage("Sale-FirstPay", null, false);
        }
    }

    #endregion

    #region 单次道具

    public static void PayForRevive(Action<bool> callback)
    {
        // Goes through Purchase, so the player sees the success or failure alert. OnPurchase has
        // no SaleRevive case, so it only logs.
        Purchase(IAPSKU.SaleRevive, callback);
    }

    public static void PayForGatling(Action<bool> callback)
    {
        // Unlike Purchase, this shows no alert and runs no OnPurchase. The callback receives the
        // result directly and is invoked without a null check.
        bool isStart = IAPInitialize.Purchase(IAPSKU.SaleGatling, (bool success, int code, string msg) =>
        {
            UIMessage.HideProgressing();

            if (success)
            {
                flurrySuccess(IAPSKU.SaleGatling);

                log(string.Format("OnPaySucceed: {0}", msg));
                callback(true);

            }
            else
            {
                // Code -10000 is logged as a cancel; any other failure code is logged as a failure
                // with its message.
                if (code == -10000)
                {
                    flurryCancel(IAPSKU.SaleGatling);
                }
                else
                {
                    flurryFailed(IAPSKU.SaleGatling, code, msg);
                }

                log(string.Format("OnPayFailed: {0}", msg));
                callback(false);
            }
        });

        // If the purchase did not start, no result callback will arrive, so the caller is told
        // false at once.
        if (isStart)
        {
            UIMessage.ShowProgressing();
        }
        else
        {
            // No progress indicator is shown on this path, so there is nothing to hide.
            callback(false);
        }
    }

    public static void PayForC4(Action<bool> callback)
    {
        bool isStart = IAPInitialize.Purchase(IAPSKU.SaleC4, (bool success, int code, string msg) =>
        {
            UIMessage.HideProgressing();

            if (success)
            {
                flurrySuccess(IAPSKU.SaleC4);

                log(string.Format("OnPaySucceed: {0}", msg));

                callback(true);
            }
            else
            {
                if (code == -10000)
                {
                    flurryCancel(IAPSKU.SaleC4);
                }
                else
                {
                    flurryFailed(IAPSKU.SaleC4, code, msg);
                }

                log(string.Format("OnPayFailed: {0}", msg));
                callback(false);
            }
        });

        if (isStart)
        {
            UIMessage.ShowProgressing();
        }
        else
        {
            callback(false);
        }
    }

    #endregion

    #region 组合式促销礼包（优先级高，或者单独礼包必须在组合礼包买完后才可以买）

    /// <summary>
    /// Written by SaleMonitor (Undefined) and SaleMonitor2 (its own SKU) before the sale panel
    /// opens.
    /// </summary>
    public static IAPSKU CurrentSalePack { get; set; }
    /// <summary>
    /// Its head is the pack returned by ShowPack. ChangePack rotates it, and every change is
    /// persisted through StorePackQueue.
    /// </summary>
    private static Queue<IAPSKU> PackQueue;

    private static string Packs
    {
        get { return xDataPrefs.Get<string>("SalePackQueue"); }
        set
        {
            xDataPrefs.Set("SalePackQueue", value);
            xDataPrefs.Save();
        }
    }

    private static void StorePackQueue()
    {
        // Writes enum values as integers joined by commas. For example, a queue of two packs
        // becomes a string like "a,b" of their numeric values.
        Packs = string.Join(",", PackQueue.Select(pack => ((int) pack).ToString()).ToArray());
    }

    /// <summary>
    /// Rebuilds the same Queue instance rather than replacing it, so the static reference stays
    /// valid. It drops every copy of the pack, keeps the order of the rest, then persists.
    /// </summary>
    private static void RemoveFromPackQueue(IAPSKU packToRemove)
    {
        Queue<IAPSKU> newQueue = new Queue<IAPSKU>();
        foreach (IAPSKU pack in PackQueue.Where(pack => (pack != packToRemove)))
        {
            newQueue.Enqueue(pack);
        }

        PackQueue.Clear();

        foreach (IAPSKU pack in newQueue)
        {
            PackQueue.Enqueue(pack);
        }

        StorePackQueue();
    }

    private static bool IsFirstChange
    {
        // Defaults to true, so the first ChangePack call ever only clears this flag.
        get { return xDataPrefs.Get<bool>("IsFirstChange", true); }
        set
        {
            xDataPrefs.Set("IsFirstChange", value);
            xDataPrefs.Save();
        }
    }

    /// <summary>
    /// The first call leaves the head in place. Later calls move the head to the tail: [A,B,C]
    /// becomes [B,C,A].
    /// </summary>
    public static void ChangePack()
    {
        if (IsFirstChange)
        {
            IsFirstChange = false;
        }
        else
        {
            // Checking HasSalePack first avoids Dequeue on an empty queue. That check also prunes
            // bought packs before rotating.
            if (HasSalePack)
            {
                PackQueue.Enqueue(PackQueue.Dequeue());
                StorePackQueue();
            }
        }
    }

    public static IAPSKU ShowPack()
    {
        // Peek throws on an empty queue, so callers need HasSalePack to be true first.
        return PackQueue.Peek();
    }

    /// <summary>
    /// This getter has side effects: each read can remove bought packs from the queue and save the
    /// list.
    /// </summary>
    public static bool HasSalePack
    {
        get
        {
            if (PackQueue != null)
            {
                //数据合法性检测（因为买过的已经设置为-1，并且没有出队列）
                if (Pack1 == -1 && PackQueue.Contains(IAPSKU.SalePack1))
                {
                    RemoveFromPackQueue(IAPSKU.SalePack1);
                }

                if (Pack2 == -1 && PackQueue.Contains(IAPSKU.SalePack2))
                {
                    RemoveFromPackQueue(IAPSKU.SalePack2);
                }

                if (NewPack == -1 && PackQueue.Contains(IAPSKU.SaleNewPack))
                {
                    RemoveFromPackQueue(IAPSKU.SaleNewPack);
                }

                if (EpicPack == -1 && PackQueue.Contains(IAPSKU.SaleEpicPack))
                {
                    RemoveFromPackQueue(IAPSKU.SaleEpicPack);
                }

                // True when at least one unbought combo pack remains after pruning.
                return (PackQueue.Count > 0);
            }

            return false;
        }
    }

    private static int ReviveStock
    {
        // Each stock property reads or writes ItemsStock of the item with the given ID. "+=" on
        // these properties therefore performs a lookup, a read, and a write.
        get { return ItemsDataBase.Instance.GetItem("Xhp07").ItemsStock; }
        set { ItemsDataBase.Instance.GetItem("Xhp07").ItemsStock = value; }
    }

    private static int GatlingStock
    {
        get { return ItemsDataBase.Instance.GetItem("Xhp03").ItemsStock; }
        set { ItemsDataBase.Instance.GetItem("Xhp03").ItemsStock = value; }
    }

    private static int C4Stock
    {
        get { return ItemsDataBase.Instance.GetItem("Xhp02").ItemsStock; }
        set { ItemsDataBase.Instance.GetItem("Xhp02").ItemsStock = value; }
    }

    private static bool SVDIsPurchased
    {
        // Single throws unless exactly one gun of that type has this ID.
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SniperRifle).Single(gunModel => (gunModel.ID == "jjq03")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SniperRifle).Single(gunModel => (gunModel.ID == "jjq03")).IsPurchased = value; }
    }

    private static bool MP5IsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "cfq03")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "cfq03")).IsPurchased = value; }
    }

    public static bool CanNewPack
    {
        // x % 1 is 0 for every int, so this equals AliveNewPack.
        get { return (AliveNewPack && ((NewPack % 1) == 0)); }
    }

    public static bool AliveNewPack
    {
        get
        {
            // Owning either bundled gun makes the pack unavailable, whatever value is stored.
            if (SVDIsPurchased || MP5IsPurchased)
            {
                return false;
            }
            else
            {
                // The stored default of 0 gives false, so the pack is live only once a positive
                // value has been stored.
                return (NewPack > 0);
            }
        }
    }

    public static int NewPackTick
    {
        get { return xDataPrefs.Get<int>("NewPackTick", 0); }
        set
        {
            xDataPrefs.Set("NewPackTick", value);
            xDataPrefs.Save();
        }
    }

    public static int NewPack
    {
        get
        {
            // Reports -1 (bought) whenever either gun is owned, so the stored value matters only
            // while neither is.
            if (SVDIsPurchased || MP5IsPurchased)
            {
                return -1;
            }
            else
            {
                return xDataPrefs.Get<int>("NewPack", 0);
            }
        }
        set
        {
            // The setter writes only the stored value. Reading can still return -1 through the gun
            // check.
            xDataPrefs.Set("NewPack", value);
            xDataPrefs.Save();
        }
    }

    public static void BuyNewPack(Action<bool> callback)
    {
        Purchase(IAPSKU.SaleNewPack, callback);
    }

    private static bool M200IsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SniperRifle).Single(gunModel => (gunModel.ID == "jjq08")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SniperRifle).Single(gunModel => (gunModel.ID == "jjq08")).IsPurchased = value; }
    }

    private static bool M249IsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "bq07")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "bq07")).IsPurchased = value; }
    }

    private static bool M202IsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.RPG).Single(gunModel => (gunModel.ID == "hjt04")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.RPG).Single(gunModel => (gunModel.ID == "hjt04")).IsPurchased = value; }
    }

    public static bool CanEpicPack
    {
        // As with CanNewPack, "% 1" is always 0, so this equals AliveEpicPack.
        get { return (AliveEpicPack && ((EpicPack % 1) == 0)); }
    }

    public static bool AliveEpicPack
    {
        get
        {
            if (M200IsPurchased || M249IsPurchased || M202IsPurchased)
            {
                return false;
            }
            else
            {
                return (EpicPack > 0);
            }
        }
    }

    public static int EpicPack
    {
        get
        {
            // Any one of the three guns being owned marks the pack as bought.
            if (M200IsPurchased || M249IsPurchased || M202IsPurchased)
            {
                return -1;
            }
            else
            {
                return xDataPrefs.Get<int>("EpicPack", 0);
            }
        }
        set
        {
            xDataPrefs.Set("EpicPack", value);
            xDataPrefs.Save();
        }
    }

    public static void BuyEpicPack(Action<bool> callback)
    {
        Purchase(IAPSKU.SaleEpicPack, callback);
    }

    #endregion

    #region 单次支付武器促销礼包，因为武器不能直接武器清单里删除，值-1表示已经购买

    /// <summary>
    /// The AWP pack never enters PackQueue; SaleMonitor2 shows it on its own button.
    /// </summary>
    private static bool AWPIsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SniperRifle).Single(gunModel => (gunModel.ID == "jjq06")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SniperRifle).Single(gunModel => (gunModel.ID == "jjq06")).IsPurchased = value; }
    }

    public static int AWPPack
    {
        get
        {
            // Owning the gun reports -1, the value OnPurchase and OnRestore treat as bought.
            if (AWPIsPurchased)
            {
                return -1;
            }
            else
            {
                return xDataPrefs.Get<int>("AWPPack", 0);
            }
        }
        set
        {
            xDataPrefs.Set("AWPPack", value);
            xDataPrefs.Save();
        }
    }

    public static void BuyAWPPack(Action<bool> callback)
    {
        Purchase(IAPSKU.SaleAWPPack, callback);
    }

    #endregion

    #region 一次性支付配件促销礼包

    private static bool UZIIsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "cfq01")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "cfq01")).IsPurchased = value; }
    }

    public static int Pack1
    {
        get
        {
            // The same rule ties Pack1 to a single gun: owning it reads as -1, and the constructor
            // then leaves SalePack1 out of the queue.
            if (UZIIsPurchased)
            {
                return -1;
            }
            else
            {
                return xDataPrefs.Get<int>("Pack1", 0);
            }
        }
        set
        {
            xDataPrefs.Set("Pack1", value);
            xDataPrefs.Save();
        }
    }

    public static void BuyPack1(Action<bool> callback)
    {
        Purchase(IAPSKU.SalePack1, callback);
    }

    private static bool SKOPIONIsPurchased
    {
        get { return ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "cfq02")).IsPurchased; }
        set { ItemsDataBase.Instance.GetAllGunsByType(ItemTypes.SecondaryGun).Single(gunModel => (gunModel.ID == "cfq02")).IsPurchased = value; }
    }

    public static int Pack2
    {
        get
        {
            if(SKOPIONIsPurchased)
            {
                return -1;
            }
            else
            {
                return xDataPrefs.Get<int>("Pack2", 0);
            }
        }
        set
        {
            xDataPrefs.Set("Pack2", value);
            xDataPrefs.Save();
        }
    }

    public static void BuyPack2(Action<bool> callback)
    {
        Purchase(IAPSKU.SalePack2, callback);
    }

    #endregion

    private static void log(string msg)
    {
    }

    /// <summary>
    /// Shared flow for pack purchases. It starts the payment, shows a progress indicator, hides it
    /// on the result, logs to Flurry, and shows an alert. The callback is optional.
    /// </summary>
    private static void Purchase(IAPSKU SKU, Action<bool> callback = null)
    {
        bool isStart = IAPInitialize.Purchase(SKU, delegate(bool success, int code, string msg)
        {
            UIMessage.HideProgressing();

            if (success)
            {
                flurrySuccess(SKU);

                log(string.Format("OnPaySucceed: {0}", msg));

                // OnPurchase and the callback run inside the delegate given to ShowAlert, so
                // contents are granted when UIMessage invokes it, not when the payment result
                // arrives.
                UIMessage.ShowAlert("Sale-PaySucceed", delegate
                {
                    OnPurchase(SKU);

                    if (callback != null)
                    {
                        callback(true);
                    }
                }, false);
            }
            else
            {
                if (code == -10000)
                {
                    flurryCancel(SKU);
                }
                else
                {
                    flurryFailed(SKU, code, msg);
                }

                log(string.Format("OnPayFailed: {0}", msg));

                UIMessage.ShowAlert("Sale-PayFailed", delegate
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                }, false);
            }
        });

        // If the purchase never started, the callback gets false with no alert and no progress
        // indicator.
        if (isStart)
        {
            UIMessage.ShowProgressing();
        }
        else if (callback != null)
        {
            callback(false);
        }
    }

    /// <summary>
    /// Grants a pack's contents. It marks the pack -1, adds item stock, sets the bundled guns as
    /// purchased, adds currency and PurchasedGuns, and removes queued packs from PackQueue. SKUs
    /// without a case are only logged.
    /// </summary>
    private static void OnPurchase(IAPSKU SKU)
    {
        UnityEngine.Debug.Log(String.Format("SaleAddition Purchase: {0}", SKU));

        switch (SKU)
        {
        case IAPSKU.SaleNewPack:
            // NewPack grants 5 of each item, two guns, 100 diamonds and 10000 cash. Setting the
            // gun flags also makes the NewPack getter return -1.
            NewPack = -1;
            ReviveStock += 5;
            GatlingStock += 5;
            C4Stock += 5;
            SVDIsPurchased = true;
            MP5IsPurchased = true;
            GameController.PlusOrMinusPlayerDiamond(100);
            GameController.PlusOrMinusPlayerCash(10000);
            PlayerInfo.PurchasedGuns += 2;
            RemoveFromPackQueue(SKU);
            break;

        case IAPSKU.SaleEpicPack:
            EpicPack = -1;
            ReviveStock += 10;
            GatlingStock += 10;
            C4Stock += 10;
            M200IsPurchased = true;
            M249IsPurchased = true;
            M202IsPurchased = true;
            GameController.PlusOrMinusPlayerDiamond(500);
            GameController.PlusOrMinusPlayerCash(50000);
            PlayerInfo.PurchasedGuns += 3;
            RemoveFromPackQueue(SKU);
            break;

        case IAPSKU.SalePack1:
            Pack1 = -1;
            ReviveStock += 1;
            GatlingStock += 1;
            C4Stock += 1;
            UZIIsPurchased = true;
            PlayerInfo.PurchasedGuns += 1;
            RemoveFromPackQueue(SKU);
            break;

        case IAPSKU.SalePack2:
            Pack2 = -1;
            ReviveStock += 2;
            GatlingStock += 2;
            C4Stock += 2;
            SKOPIONIsPurchased = true;
            PlayerInfo.PurchasedGuns += 1;
            RemoveFromPackQueue(SKU);
            break;

        // The AWP pack is not queued, so there is no RemoveFromPackQueue here.
        case IAPSKU.SaleAWPPack:
            AWPPack = -1;
            AWPIsPurchased = true;
            PlayerInfo.PurchasedGuns += 1;
            break;
        }
    }

    /// <summary>
    /// Handles restored transactions by reusing OnPurchase. It first returns early for packs
    /// already reading -1, so their contents are not granted twice. For example, restoring
    /// SalePack1 while its gun is owned does nothing. Other SKUs reach OnPurchase, which only logs
    /// them.
    /// </summary>
    private static void OnRestore(IAPSKU SKU)
    {
        UnityEngine.Debug.Log(String.Format("SaleAddition Restore: {0}", SKU));

        switch (SKU)
        {
        case IAPSKU.SaleNewPack:
            if (NewPack == -1)
            {
                return;
            }

            break;

        case IAPSKU.SaleEpicPack:
            if (EpicPack == -1)
            {
                return;
            }

            break;

        case IAPSKU.SalePack1:
            if (Pack1 == -1)
            {
                return;
            }

            break;

        case IAPSKU.SalePack2:
            if (Pack2 == -1)
            {
                return;
            }

            break;

        case IAPSKU.SaleAWPPack:
            if (AWPPack == -1)
            {
                return;
            }

            break;
        }

        OnPurchase(SKU);
    }

    #region Flurry
    
    /// <summary>
    /// A transaction is successful
    /// </summary>
    public static void flurrySuccess(IAPSKU SKU)
    {
        // Success and cancel events use a fixed event name with the pack name in a parameter.
        string eventName = "IAP Succeed";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("IAP Name", flurry(SKU));
        Flurry.logEvent(eventName, param);
    }
    
    /// <summary>
    /// A transaction is failed
    /// </summary>
    public static void flurryFailed(IAPSKU SKU, int code, string error)
    {
        // Failure events put the pack name into the event name itself, with the code and message
        // as parameters.
        string eventName = string.Format("IAP Failed：{0}", flurry(SKU));
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Error Code", code.ToString());
        param.Add("Error Msg", error);
        Flurry.logEvent(eventName, param);
    }
    
    public static void flurryCancel(IAPSKU SKU)
    {
        string eventName = "IAP Cancel";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("IAP Name", flurry(SKU));
        Flurry.logEvent(eventName, param);
    }

    private static string flurry(IAPSKU SKU)
    {
        switch (SKU)
        {
        case IAPSKU.SaleRevive:
            return "Revive";

        case IAPSKU.SaleGatling:
            return "Gatling";

        case IAPSKU.SaleC4:
            return "C4";

        case IAPSKU.SaleNewPack:
            return "NewPack";

        case IAPSKU.SaleEpicPack:
            return "EpicPack";

        case IAPSKU.RecoverStamina:
            return "RecoverStamina";

        case IAPSKU.SalePack1:
            return "SalePack1";

        case IAPSKU.SalePack2:
            return "SalePack2";

        case IAPSKU.SaleAWPPack:
            return "SaleAWPPack";
        }

        // Unmapped SKUs give null, which then becomes the parameter value in the events above.
        return null;
    }

    #endregion
}
