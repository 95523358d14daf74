/*
 * Runs in-app billing through OpenIAB as a singleton that survives scene loads. Awake builds the
 * helper child objects and subscribes to OpenIAB events, and Start maps the configured products
 * and calls OpenIAB.init. When billing is supported, an inventory query rebuilds the static
 * visible and invisible lists from cached SKU details, consuming any leftover consumable purchases
 * one by one and querying again before IsReady turns true. Purchases go through the static
 * Purchase overloads, one at a time, and their results come back as store events routed either to
 * the caller's callback or to the IIAPEvent listeners. Restore makes no store call: it replays
 * entries already owned or purchased through the FakeIAP one-second timer.
 */
using OnePF;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
    public class IAPInitialize : MonoBehaviour
    {
        public bool useCache;
        /// <summary>
        /// When non-empty, Initialize switches verification to VERIFY_ONLY_KNOWN and registers this
        /// key for the Google store; when empty, verification is skipped.
        /// </summary>
        public string googleRSAKey;
        /// <summary>
        /// Configured products: the source for SKU mapping in Initialize, for the SKUs sent in
        /// queries, and for matching store results back to entries by Sku.
        /// </summary>
        public List<IAPObject> iapList;
        /// <summary>
        /// Shared by all instances and written only through IsReady, so that a true assignment
        /// raises OnReady.
        /// </summary>
        private static bool isReady = false;
        
        /// <summary>
        /// Raised only for invisible entries whose store SKU arrives in transactionRestoredEvent.
        /// </summary>
        public static event Action<IAPSKU> OnTransactionRestored;
        public static event Action OnReady;

        public string StoreName
        {
            get { return OpenIAB_ChinaTelecom.STORE; }
        }

        public static bool IsReady
        {
            get { return isReady; }
            private set
            {
                isReady = value;
                // OnReady is raised on every assignment of true that has subscribers, so setting
                // true twice raises it twice; assigning false never raises it.
                if (OnReady != null && OnReady.GetInvocationList().Length > 0 && value)
                {
                    OnReady();
                }
            }
        }

        /// <summary>
        /// Listeners for query, restore and visible-entry purchase results; purchases made with a
        /// callback bypass them.
        /// </summary>
        public static List<IIAPEvent> IEvents = new List<IIAPEvent>();

        /// <summary>
        /// Set by the first Awake; the static Purchase and Restore wrappers dereference it, so
        /// Awake must have run before they are called.
        /// </summary>
        private static IAPInitialize instance;
        /// <summary>
        /// Rejects a second inventory query while one is running, and also while the consume drain
        /// that follows a query is still running.
        /// </summary>
        private bool isQuering;
        private bool hasUnconsumed;
        /// <summary>
        /// Consumable purchases found by a query wait here until checkUnconsumed consumes them one
        /// at a time.
        /// </summary>
        private Queue<Purchase> unconsumed;
        /// <summary>
        /// Set only by the callback overload of Purchase; while it is non-null, purchase results
        /// look in the invisible list and go to this callback instead of to IEvents.
        /// </summary>
        private Action<bool, int, string> purchaseCallback;
        /// <summary>
        /// Blocks overlapping restores until restoreSucceededEvent or restoreFailedEvent clears it.
        /// </summary>
        private bool isRestoring;
        private FakeIAP fakeIAP;

        /// <summary>
        /// Buys an invisible entry and reports to callback a success flag, an error code, and
        /// either the error message or, on success, the entry's Sku.
        /// </summary>
        public static bool Purchase(IAPSKU SKU, Action<bool, int, string> callback)
        {
            return instance.purchase(SKU, callback);
        }

        public static IAPStore Store
        {
            get { return IAPStore.ChinaTelecom; }
        }

        /// <summary>
        /// Undefined means no purchase is in flight; CanPurchase rejects new purchases while it
        /// holds anything else, and every purchase result handler resets it.
        /// </summary>
        private IAPSKU Purchasing { get; set; }

        /// <summary>
        /// Entries flagged Invisible, purchasable only through the callback overload; cleared and
        /// refilled on every successful query.
        /// </summary>
        public static List<IAPInfo> invisible { get; private set; }
        public static List<IAPInfo> visible { get; private set; }

        /// <summary>
        /// Buys a visible entry. A true result only means the store request was sent; the outcome
        /// reaches the IEvents listeners later.
        /// </summary>
        public static bool Purchase(IAPSKU SKU)
        {
            return instance.purchase(SKU);
        }

        public static bool Restore()
        {
            return instance.doRestore();
        }


        /// <summary>
        /// The flag only labels log lines. Only Available entries are queried, and a request made
        /// while another query is running is logged and dropped.
        /// </summary>
        private void queryInventory(string flag)
        {
            Debug.Log(string.Format("[{0}] Query Inventory.", flag));

            if (!isQuering)
            {
                isQuering = true;

                List<string> skus = new List<string>();
                iapList.ForEach((obj) =>
                {
                    if (obj.Available)
                    {
                        skus.Add(obj.Sku);
                    }
                });

                // The answer arrives asynchronously in queryInventorySucceededEvent or
                // queryInventoryFailedEvent, and both eventually clear isQuering.
                OpenIAB.queryInventory(skus.ToArray());
            }
            else
            {
                Debug.LogWarning(string.Format("[{0}] The query is already in progress.", flag));
            }
        }

        /// <summary>
        /// Builds an inventory with no purchases and $0.00 details for every configured entry, then
        /// hands it to the success handler as if the store had answered.
        /// </summary>
        private void fakeQueryInventory()
        {
            Inventory inventory = new Inventory("{\"purchaseMap\":[],\"skuMap\":[]}");
            //Setup default sku details
            iapList.ForEach((obj) =>
            {
                inventory.AddSkuDetails(new OnePF.SkuDetails(string.Format("{{\"sku\":\"{0}\",\"title\":\"{1}\",\"description\":\"{2}\",\"price\":\"{3}\"}}", obj.SKU, obj.RealStoreSku, obj.RealStoreSku, "$0.00")));
            });

            queryInventorySucceededEvent(inventory);
        }

        /// <summary>
        /// Runs after every consume result. It does nothing unless a query found leftovers;
        /// otherwise it consumes the next queued purchase or, once the queue is empty, starts a
        /// fresh query.
        /// </summary>
        private void checkUnconsumed()
        {
            if (hasUnconsumed)
            {
                if (unconsumed.Count > 0)
                {
                    OpenIAB.consumeProduct(unconsumed.Dequeue());
                }
                else
                {
                    hasUnconsumed = false;
                    // isQuering must be cleared first, or queryInventory would reject the requery
                    // as a duplicate.
                    isQuering = false;
                    queryInventory("requery");
                }
            }
        }

        private bool CanPurchase(IAPSKU SKU)
        {
            Debug.Log(string.Format("Purchase IAPSKU:{0}", SKU));

            if (!IsReady)
            {
                Debug.LogError("Billing is not ready.");
                return false;
            }
            // Only one purchase may be in flight, because result handlers identify the purchase
            // through the single Purchasing value.
            if (Purchasing != IAPSKU.Undefined)
            {
                Debug.LogError("Last purchase is not finished yet!");
                return false;
            }

            return true;
        }

        private bool purchase(IAPSKU SKU, Action<bool, int, string> callback)
        {           
            // Required up front, because results for invisible entries are delivered only through
            // this callback.
            if (callback == null)
            {
                Debug.LogError("Can't purchase invisible SKU without callback!");
                return false;
            }

            if (!CanPurchase(SKU))
                return false;

            int index = invisible.FindIndex(info => info.SKU == SKU);
            if (index != -1)
            {
                // Stored before the store call so that the result handlers route the outcome to
                // it.
                purchaseCallback = callback;
                return doPurchase(invisible[index]);
            }

            Debug.LogError(string.Format("Unavailable invisible IAPSKU:{0} for purchase!", SKU));

            return false;
        }

        private bool purchase(IAPSKU SKU)
        {
            if (!CanPurchase(SKU))
                return false;

            int index = visible.FindIndex(info => info.SKU == SKU);
            if (index != -1)
            {
                return doPurchase(visible[index]);
            }

            Debug.LogError(string.Format("Unavailable visible IAPSKU:{0} for purchase!", SKU));

            return false;
        }

        /// <summary>
        /// Marks the SKU as in flight, then sends the store request and returns true at once; the
        /// outcome arrives through the purchase and consume events.
        /// </summary>
        private bool doPurchase(IAPInfo info)
        {
            Purchasing = info.SKU;

            Action openIAB = () =>
            {
                // Subscriptions and products use separate OpenIAB calls, each passed the entry's
                // Sku and an empty string.
                if (info.Subscription)
                {
                    OpenIAB.purchaseSubscription(info.Sku, string.Empty);
                }
                else
                {
                    OpenIAB.purchaseProduct(info.Sku, string.Empty);
                }
            };
            openIAB();

            return true;
        }

        private void fakePurchase(string sku)
        {
            consumePurchaseSucceededEvent(OnePF.Purchase.CreateFromSku(sku));
        }

        /// <summary>
        /// Restore only replays local state: entries already marked owned or purchased are reported
        /// as restored, followed by a restore success, after the FakeIAP delay.
        /// </summary>
        private bool doRestore()
        {
            Debug.Log("Restore...");

            if (!IsReady)
            {
                Debug.LogError("Billing is not ready.");
                return false;
            }
            if (isRestoring)
            {
                Debug.LogError("Last restore is not finished yet!");
                return false;
            }

            // Cleared by restoreSucceededEvent, which fakeRestore triggers when the delayed
            // actions run.
            isRestoring = true;

            Action iab = () =>
            {
                Action<IAPInfo> iapInspection = (info) =>
                {
                    // Only entries owned this session or reported purchased by the last query are
                    // replayed, each keyed by its RealStoreSku.
                    if (info.IsOwned || info.IsPurchased)
                    {
                        Debug.Log(string.Format("Already owned IAPSKU:{0}", info.SKU));
                        fakeIAP.Execute(()=> 
                        {
                            fakeTransactionRestore(info.RealStoreSku);
                        });
                    }
                };

                invisible.ForEach(iapInspection);
                visible.ForEach(iapInspection);

                // Every Execute adds to the same pending action and restarts the timer, so all
                // replays and then the success event run together, in queue order, one second
                // after the last call.
                fakeIAP.Execute(fakeRestore);
            };
            iab();

            return true;
        }        

        private void fakeTransactionRestore(string storeSku)
        {
            transactionRestoredEvent(storeSku);
        }

        private void fakeRestore()
        {
            restoreSucceededEvent();
        }

        /// <summary>
        /// Maps the configured SKUs to this store and starts OpenIAB; the lists and the unconsumed
        /// queue are created here.
        /// </summary>
        private void Initialize()
        {
            Debug.Log(string.Format("[{0}] OpenIAB Initialize", StoreName));

            // With no products configured, the failure path runs at once: IsReady stays false and
            // IEvents receive OnQueryInventoryFailed.
            if (iapList.Count == 0)
            {
                queryInventoryFailedEvent("Undefined IAP!");
                return;
            }
            // Reads the event manager that Awake created, so Initialize has to run after Awake.
            Debug.Log(string.Format("EventManager: {0}", OpenIAB.EventManager.name));

            invisible = new List<IAPInfo>();
            visible = new List<IAPInfo>();
            unconsumed = new Queue<Purchase>();

            iapList.ForEach(obj =>
            {
                // Entries with an Undefined SKU or an empty RealStoreSku are not mapped;
                // unavailable entries are only logged.
                if (obj.SKU == IAPSKU.Undefined)
                {
                    Debug.LogError(string.Format("[Ignore] IAPSKU:{0}", obj.SKU));
                    return;
                }
                if (string.IsNullOrEmpty(obj.RealStoreSku))
                {
                    Debug.LogError(string.Format("[Ignore] IAPSKU:{0}|RealStoreSku is null or empty!", obj.SKU));
                    return;
                }

                if (obj.Available)
                {
                    Debug.Log(string.Format("IAPSKU:{0}|{1}|{2}|{3}", obj.SKU, obj.RealStoreSku, obj.NonConsumable ? "non-consumable" : "consumable", obj.Invisible ? "invisible" : "visible"));
                    // Maps the entry's Sku to its RealStoreSku under this store's name, so that
                    // later OpenIAB calls can use Sku.
                    OpenIAB.mapSku(obj.Sku, StoreName, obj.RealStoreSku);
                }
                else
                {
                    Debug.Log(string.Format("IAPSKU:{0} not available on this platform [{1}].", obj.SKU, StoreName));
                }
            });

            var options = new Options();
            options.prefferedStoreNames = new[] { this.StoreName };
            // Prefers only this store and skips purchase verification unless a Google key is set
            // below.
            options.verifyMode = OptionsVerifyMode.VERIFY_SKIP;
            options.storeKeys = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(googleRSAKey))
            {
                options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
                options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googleRSAKey);
            }

            // Binding completes asynchronously; billingSupportedEvent then starts the first
            // inventory query.
            OpenIAB.init(options);
        }

        /// <summary>
        /// The first instance becomes the singleton and persists across scenes; its helper objects
        /// are parented to it so that they persist as well.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                //Object is where to be Initialize.
                DontDestroyOnLoad(this);
                instance = this;

                //Setup OpenIAB
                GameObject eventManager = new GameObject("OpenIABEventManager");
                eventManager.AddComponent<OpenIABEventManager>();
                eventManager.transform.parent = transform;

                GameObject payPlugin = new GameObject("PayPlugin");
                payPlugin.AddComponent<com.belranex.egame.PayPlugin>();
                payPlugin.transform.parent = transform;
            }
            else
            {
                // Destroy(this) removes only the duplicate component and leaves its GameObject;
                // the return keeps the duplicate from subscribing to events.
                Destroy(this);
                return;
            }

            /***********FakeIAP***********/
            fakeIAP = gameObject.AddComponent<FakeIAP>();
            // Added disabled, so its Update does nothing until Execute is called.
            fakeIAP.enabled = false;
			
            /************IAB**********/
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
            OpenIABEventManager.transactionRestoredEvent += transactionRestoredEvent;
            OpenIABEventManager.restoreFailedEvent += restoreFailedEvent;
            OpenIABEventManager.restoreSucceededEvent += restoreSucceededEvent;
        }

        void OnDestroy()
        {
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
            OpenIABEventManager.transactionRestoredEvent -= transactionRestoredEvent;
            OpenIABEventManager.restoreFailedEvent -= restoreFailedEvent;
            OpenIABEventManager.restoreSucceededEvent -= restoreSucceededEvent;
            // Also releases the billing service binding.
            OpenIAB.unbindService();
        }

        void Start()
        {
            Initialize();
        }

        //IAB Call Back
        private void billingSupportedEvent()
        {
            Debug.Log("billingSupportedEvent");
            // The first inventory query starts only once the store reports billing support.
            queryInventory("Initialize");
        }

        /// <summary>
        /// Changes no state, so IsReady stays false and purchases and restores keep being refused.
        /// </summary>
        private void billingNotSupportedEvent(string error)
        {
            Debug.Log("billingNotSupportedEvent: " + error);
        }

        private void queryInventorySucceededEvent(Inventory inventory)
        {
            Debug.Log("queryInventorySucceededEvent: " + inventory);

            // SKU details come from IAPCacheExtra, falling back to IAPCache when that list is
            // empty; the store inventory is used here only for purchase ownership.
            Func<List<SkuDetails>> choiceCache = () =>
            {
                var skus = IAPCacheExtra.GetAllAvailableSkus();
                if (skus.Count == 0)
                    skus = IAPCache.GetAllAvailableSkus();
                return skus;
            };

            List<SkuDetails> skus;
                        
            Debug.Log("USE_IAP_CACHE");
            skus = choiceCache();

            // An empty cache ends the query as not ready, without notifying IEvents.
            if (skus.Count == 0)
            {
                Debug.LogError("NO Available Skus!");
                IsReady = false;
                isQuering = false;
                return;
            }

            // The lists are cleared rather than replaced, so listeners holding these list objects
            // see the new contents.
            IAPInitialize.invisible.Clear();
            IAPInitialize.visible.Clear();

            skus.ForEach(skuDetails =>
            {
                // Only the first Available configured entry with a matching Sku is used; cached
                // details without one are dropped.
                int index = iapList.FindIndex(obj => obj.Sku == skuDetails.Sku && obj.Available);
                if (index != -1)
                {
                    IAPObject obj = iapList[index];
                    IAPInfo info = new IAPInfo(obj)
                    {
                        RealStoreSku = obj.RealStoreSku,
                        IsPurchased = inventory.HasPurchase(obj.Sku),
                        Details = skuDetails
                    };

                    if (info.Invisible)
                    {
                        IAPInitialize.invisible.Add(info);
                    }
                    else
                    {
                        IAPInitialize.visible.Add(info);
                    }

                    // Purchased non-consumables are only marked; purchased consumables are queued
                    // so they get consumed before the store is declared ready.
                    if (info.IsPurchased)
                    {
                        if (info.NonConsumable)
                        {
                            Debug.Log(string.Format("IAPSKU:{0} is non-consumable and purchased!", info.SKU));
                        }
                        else
                        {
                            Debug.Log(string.Format("IAPSKU:{0} is consumable and purchased!", info.SKU));
                            unconsumed.Enqueue(inventory.GetPurchase(info.Sku));
                        }
                    }
                }
            });
            // With leftovers, IsReady and the listener notification wait for the requery that
            // checkUnconsumed starts once the queue is drained.
            if (unconsumed.Count > 0)
            {
                hasUnconsumed = true;
                checkUnconsumed();
            }
            else
            {
                IsReady = true;
                IEvents.ForEach((ievent) =>
                {
                    ievent.OnQueryInventorySucceeded(IAPInitialize.visible);
                });
                // The guard is released only after the listeners have run.
                isQuering = false;
            }
        }

        private void queryInventoryFailedEvent(string error)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);

            // Any query failure, including a requery after consuming leftovers, marks billing as
            // not ready.
            IsReady = false;
            IEvents.ForEach((ievent) =>
            {
                ievent.OnQueryInventoryFailed(error);
            });
            isQuering = false;
        }

        private void purchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase);

            // Non-consumables are never consumed at the store and go straight to the
            // consume-success path; consumables are consumed first and reach that path through the
            // store event.
            if (iapList.Find(obj => obj.Sku == purchase.Sku && obj.Available).NonConsumable)
            {
                Debug.Log(string.Format("Consume IAPSKU:{0}", purchase.Sku));
                consumePurchaseSucceededEvent(purchase);
            }
            else
            {
                OpenIAB.consumeProduct(purchase);
            }
        }

        private void purchaseFailedEvent(int errorCode, string errorMessage)
        {
            Debug.Log("purchaseFailedEvent: " + errorCode + " | " + errorMessage);

            // Errors go to the pending callback if there is one; otherwise to IEvents, but only
            // when a visible entry's Sku equals the name of the in-flight IAPSKU.
            if (purchaseCallback != null)
            {
                purchaseCallback(false, errorCode, errorMessage);
                purchaseCallback = null;
            }
            else 
            {
                int index = visible.FindIndex(info => info.Sku == Purchasing.ToString());
                if (index != -1)
                {
                    IEvents.ForEach((ievent) =>
                    {
                        ievent.OnPurchaseFailed(visible[index], errorCode, errorMessage);
                    });
                }
            }
            // Reset on every failure, so a new purchase can start.
            Purchasing = IAPSKU.Undefined;
        }

        /// <summary>
        /// The final step of every successful purchase and of every leftover consume found by a
        /// query.
        /// </summary>
        private void consumePurchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);

            // FindIndex stops at the first match, so this side effect marks only that entry as
            // owned.
            Predicate<IAPInfo> condition = (info) =>
            {
                if (info.Sku == purchase.Sku)
                {
                    info.IsOwned = true;
                    return true;
                }
                return false;
            };

            if (purchaseCallback != null)
            {
                int index = IAPInitialize.invisible.FindIndex(condition);
                if (index != -1)
                {
                    // The callback is cleared after use, so each callback-based purchase reports
                    // once.
                    purchaseCallback(true, 0, IAPInitialize.invisible[index].Sku);
                    purchaseCallback = null;
                }
            }
            else
            {
                // Leftover consumables consumed after a query also land here and reach the
                // listeners as ordinary purchase successes.
                int index = IAPInitialize.visible.FindIndex(condition);
                if (index != -1)
                {
                    IEvents.ForEach((ievent) =>
                    {
                        ievent.OnPurchaseSucceeded(IAPInitialize.visible[index]);
                    });
                }
            }
            Purchasing = IAPSKU.Undefined;

            // Continues draining any leftovers from the last query.
            checkUnconsumed();
        }

        private void consumePurchaseFailedEvent(string error)
        {
            Debug.Log("consumePurchaseFailedEvent: " + error);

            // Failures here are reported with code -1 alongside the store's message, routed the
            // same way as purchase failures.
            if (purchaseCallback != null)
            {
                purchaseCallback(false, -1, error);
                purchaseCallback = null;
            }
            else
            {
                int index = IAPInitialize.visible.FindIndex(info => info.Sku == Purchasing.ToString());
                if (index != -1)
                {
                    IEvents.ForEach((ievent) =>
                    {
                        ievent.OnPurchaseFailed(IAPInitialize.visible[index], -1, error);
                    });
                }
            }
            Purchasing = IAPSKU.Undefined;

            // Moves on even after a failure: the drain continues and, once empty, starts the
            // requery.
            checkUnconsumed();
        }

        /// <summary>
        /// Matches by RealStoreSku rather than Sku, since fakeTransactionRestore passes the store
        /// SKU. Invisible matches raise the static OnTransactionRestored, and visible matches
        /// notify IEvents.
        /// </summary>
        private void transactionRestoredEvent(string storeSku)
        {
            Debug.Log("transactionRestoredEvent: " + storeSku);

            Predicate<IAPInfo> condition = (info) =>
            {
                if (info.RealStoreSku == storeSku)
                {
                    info.IsOwned = true;
                    return true;
                }
                return false;
            };

            int invisibleIndex = invisible.FindIndex(condition);
            if (invisibleIndex != -1)
            {
                if(OnTransactionRestored != null)
                {
                    OnTransactionRestored(invisible[invisibleIndex].SKU);
                } 
            }

            int index = visible.FindIndex(condition);
            if (index != -1)
            {
                IEvents.ForEach((ievent) =>
                {
                    ievent.OnTransactionRestored(visible[index]);
                });
            }
        }

        private void restoreFailedEvent(string error)
        {
            Debug.Log("restoreFailedEvent: " + error);

            IEvents.ForEach((ievent) =>
            {
                ievent.OnRestoreFailed(error);
            });

            // Cleared only after the listeners have run, so a restore started from inside a
            // listener is rejected.
            isRestoring = false;
        }

        private void restoreSucceededEvent()
        {
            Debug.Log("restoreSucceededEvent");

            IEvents.ForEach((ievent) =>
            {
                ievent.OnRestoreSucceeded();
            });

            isRestoring = false;
        }

        /// <summary>
        /// Delay timer: it stays disabled until Execute, then runs every accumulated action once,
        /// one second of real time after the last Execute, and disables itself again.
        /// </summary>
        private class FakeIAP : MonoBehaviour
        {
            private Action action;
            private float? start;

            private void Update()
            {
                if (!start.HasValue)
                    return;

                // Example: Execute at 10.0s and again at 10.2s; both actions run on the first
                // frame at or after 11.2s. realtimeSinceStartup ignores timeScale.
                float? continuousWhen = start + 1f;
                if (continuousWhen.HasValue && Time.realtimeSinceStartup < continuousWhen.Value)
                    return;

                start = null;

                if (action != null)
                {
                    action();
                }
                // The action is cleared before disabling, so later Execute calls start from an
                // empty chain.
                action = null;

                enabled = false;
            }

            public void Execute(Action fakeAction)
            {
                // Actions chain with +=, and each call restarts the one-second wait.
                this.action += fakeAction;
                this.start = Time.realtimeSinceStartup;
                enabled = true;
            }
        }
    }
}
