/*
 * Runs the same seven-day streak panel as DailyChallenge, but stores its state under the
 * "DailyRewards" group in xDataPrefs. OnEnable advances or resets the counters, OnReceive pays the
 * next day's reward once NetworkTime supplies the time, and Update shows the countdown. Amounts
 * are parsed from each day tile's label text, so days must list day one first. No per-enable flag
 * is kept; repeat claims are blocked only by IsNewDay.
 */
using UnityEngine;
using System.Linq;

public class DailyRewards : MonoBehaviour
{
    const string Index = "DailyRewards";

    public UIButton btnReceive;
    public UILabel labRemainTime;
    public System.Collections.Generic.List<Transform> days;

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

    static bool IsNewToday
    {
        // Requires the last claim and the last counted visit both to pass NetworkTime.IsNewDay, so
        // TodayCount advances only on the first enable after TodayTime goes stale.
        get { return IsNewDay && NetworkTime.IsNewDay(TodayTime); }
    }

    void OnEnable()
    {
        for (int i = 0; i < days.Count; i++)
        {
            days[i].FindChild("labDay").GetComponent<UILabel>().text = string.Format(Localization.Get("DC-labDay"), i + 1);
        }

        if (IsNewToday)
        {
            // Two or more whole days since the last claim reset the streak. For example, 49 hours
            // gives Days 2 and clears all values, while 47 hours gives Days 1 and keeps them.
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
            // On the eighth counted day every value returns to zero, including TodayCount.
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

    public void OnReceive(GameObject go)
    {
        // IsNewDay is checked again in the callback, so repeated presses before the response
        // arrives claim the day only once.
        NetworkTime.Run(datetime => {
            if (datetime != null && IsNewDay) {
                ReceiveTime = datetime.Value;
                ReceiveDays++;
                // ReceiveDays already holds the new one-based day here. Days 1 to 4 pay coins,
                // days 5 and 6 add an item, day 7 pays diamonds and an item, and later counts pay
                // nothing.
                switch(ReceiveDays)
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
                    default:break;
                }
                

                Debug.Log(string.Format("Receive at day {0}|{1}", ReceiveDays, ReceiveTime));
                RefreshDays();
            }
        });
    }

    void addCoins()
    {
        // The one-based day minus one selects the tile, whose Reward label text is parsed as the
        // coin amount.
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
            // The label's first character is skipped before parsing, so "x2" adds 2 to every item
            // with the matching ID.
            item.ItemsStock += text.Substring(1).ToInt32();
        }
    }

    void RefreshDays()
    {
        for (int i = 0; i < days.Count; i++)
        {
            // Marks tile i as received when i is below ReceiveDays.
            days[i].FindChild("SpriteReceived").gameObject.SetActive(i < ReceiveDays);
        }

        UIButton btn = btnReceive.GetComponent<UIButton>();
        btn.isEnabled = IsNewDay;
        // With no network time the caption asks for a connection even if the button is enabled.
        btnReceive.GetComponentInChildren<UILabel>().text = !NetworkTime.UtcNow.HasValue ? Localization.Get("DC-btnNeedNetworkConnection") : IsNewDay ? Localization.Get("DC-btnReceive") : Localization.Get("DC-btnAlreadyReceived");
    }

    void Update()
    {
        // Shows the time left until the network clock's next midnight, for example 05:30:00 at
        // 18:30:00, or 23:59:59 when no time is known.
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
