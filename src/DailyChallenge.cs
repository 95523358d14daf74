/*
 * Runs a seven-day reward streak panel whose claim state lives in xDataPrefs under the
 * "DailyChallenge" group, so it persists between sessions and is shared by every instance.
 * OnEnable advances or resets the streak counters and redraws the day tiles. OnReceive asks
 * NetworkTime for the time and pays the reward for the new streak day. Update shows the countdown.
 * Reward amounts are read back from the text of each day tile's labels, so the tiles in days must
 * be ordered with day one first.
 */
using UnityEngine;
using System.Linq;

public class DailyChallenge : MonoBehaviour
{
    const string Index = "DailyChallenge";

    public UIButton btnReceive;
    public UILabel labRemainTime;
    public System.Collections.Generic.List<Transform> days;

    /// <summary>
    /// Set on each enable and cleared after one successful claim, so a panel can pay out at most
    /// once until it is enabled again.
    /// </summary>
    bool canReceive;

    static System.DateTime ReceiveTime
    {
        get { return xDataPrefs.Get<System.DateTime>(Index, "ReceiveTime"); }
        set { xDataPrefs.Set(Index, "ReceiveTime", value); }
    }

    int ReceiveDays
    {
        get { return xDataPrefs.Get<int>(Index, "ReceiveDays"); }
        set { xDataPrefs.Set(Index, "ReceiveDays", value); }
    }

    static System.DateTime TodayTime
    {
        get { return xDataPrefs.Get<System.DateTime>(Index, "TodayTime"); }
        set { xDataPrefs.Set(Index, "TodayTime", value); }
    }

    int TodayCount
    {
        get { return xDataPrefs.Get<int>(Index, "TodayCount"); }
        set { xDataPrefs.Set(Index, "TodayCount", value); }
    }

    public static bool IsNewDay
    {
        get { return NetworkTime.IsNewDay(ReceiveTime); }
    }

    /// <summary>
    /// Needs both the last claim and the last counted visit to pass NetworkTime.IsNewDay. Once
    /// OnEnable stores TodayTime, later enables skip the counting until that test passes for
    /// TodayTime again.
    /// </summary>
    static bool IsNewToday
    {
        get { return IsNewDay && NetworkTime.IsNewDay(TodayTime); }
    }

    void OnEnable()
    {
        canReceive = true;

        for (int i = 0; i < days.Count; i++)
        {
            days[i].FindChild("labDay").GetComponent<UILabel>().text = string.Format(Localization.Get("DC-labDay"), i + 1);
        }

        if (IsNewToday)
        {
            // A gap of two or more whole days since the last claim breaks the streak. For a claim
            // on Monday at 10:00 and an opening on Wednesday at 11:00, the gap is 2 days 1 hour,
            // so Days is 2 and all four values are cleared.
            if ((NetworkTime.UtcNow.Value - ReceiveTime).Days >= 2)
            {
                Debug.Log(string.Format("Break after day {0}", ReceiveDays));
                ReceiveTime = new System.DateTime();
                ReceiveDays = 0;
                TodayTime = new System.DateTime();
                TodayCount = 0;
            }

            TodayTime = NetworkTime.UtcNow.Value;
            TodayCount++;
            // The eighth counted day clears everything, TodayCount included, so the streak starts
            // over from zero rather than from one.
            if (TodayCount > 7)
            {
                Debug.Log(string.Format("Restart after day {0}", ReceiveDays));
                ReceiveTime = new System.DateTime();
                ReceiveDays = 0;
                TodayTime = new System.DateTime();
                TodayCount = 0;
            }
        }

        RefreshDays();
    }

    public void OnReceive()
    {
        if (!canReceive) return;
        NetworkTime.Run(datetime => {
            // The callback may arrive later, so canReceive is checked again and presses made while
            // waiting pay only once.
            if (datetime != null && canReceive) {
                ReceiveTime = datetime.Value;
                ReceiveDays++;

                // ReceiveDays is incremented first, so here it already holds the one-based day
                // being paid; counts above 7 pay nothing but still advance.
                switch (ReceiveDays)
                {
                    case 1:
                        addCoins();
                        break;
                    case 2:
                        addCoins();
                        break;
                    case 3:
                        addCoins();
                        break;
                    case 4:
                        addCoins();
                        break;
                    case 5:
                        addCoins();
                        addItem("Xhp03");
                        break;
                    case 6:
                        addCoins();
                        addItem("Xhp02");
                        break;
                    case 7:
                        addDiamonds();
                        addItem("Xhp07");
                        break;
                    default: break;
                }

                Debug.Log(string.Format("Receive at day {0}|{1}", ReceiveDays, ReceiveTime));
                RefreshDays();
                canReceive = false;
                // Hides the panel after the claim; a TweenAlpha must sit on the same object.
                GetComponent<TweenAlpha>().PlayReverse();
            }
        });
    }

    void addCoins()
    {
        // ReceiveDays - 1 turns the one-based day into the tile index, and the amount paid is the
        // integer shown on that tile's Reward label.
        GameController.PlusOrMinusPlayerCash(days[ReceiveDays-1].FindChild("Reward").FindChild("Label").GetComponent<UILabel>().text.ToInt32());
    }


    void addDiamonds()
    {
        GameController.PlusOrMinusPlayerDiamond(days[ReceiveDays - 1].FindChild("Reward").FindChild("Label").GetComponent<UILabel>().text.ToInt32());
    }

    void addItem(string id)
    {
        foreach (var item in ItemsDataBase.Instance.GetAllItems().Where(item => item.ID == id))
        {
            string text= days[ReceiveDays - 1].FindChild("RewardItem").FindChild("Label").GetComponent<UILabel>().text;
            // Substring(1) drops the label's first character before parsing, so a label of "x3"
            // adds 3 to the stock of each item whose ID matches.
            item.ItemsStock += text.Substring(1).ToInt32();
        }
    }

    void RefreshDays()
    {
        for (int i = 0; i < days.Count; i++)
        {
            // Tiles with an index below ReceiveDays show as received; with ReceiveDays 3, tiles 0,
            // 1 and 2 are marked.
            days[i].FindChild("SpriteReceived").gameObject.SetActive(i < ReceiveDays);
        }

        UIButton btn = btnReceive.GetComponent<UIButton>();
        // The button follows IsNewDay alone, but its caption reports a missing network time before
        // anything else.
        btn.isEnabled = IsNewDay;
        btnReceive.GetComponentInChildren<UILabel>().text = !NetworkTime.UtcNow.HasValue ? Localization.Get("DC-btnNeedNetworkConnection") : IsNewDay ? Localization.Get("DC-btnReceive") : Localization.Get("DC-btnAlreadyReceived");
    }

    void Update()
    {
        // Counts down to the next midnight of the network clock, so at 18:30:00 it shows 05:30:00.
        // Without a network time it shows 23:59:59, and it shows 00:00:00 while a claim is open.
        string time = "00:00:00";
        if (!IsNewDay)
        {
            if (NetworkTime.UtcNow.HasValue)
            {
                time = System.TimeSpan.FromDays(1).Subtract(NetworkTime.UtcNow.Value.TimeOfDay).ToHoursMinutesSeconds();
            }
            else
            {
                time = "23:59:59";
            }
        }

        labRemainTime.text = string.Format(Localization.Get("DC-labTime"), time);
    }
}
