/*
 * Serializable record of a trial gun: which gun and type it is, when the trial ends, how many uses
 * remain, and which gun was equipped before. A lower RemainCount is accepted only while the trial
 * gun is equipped and a previous gun is recorded. Reaching zero re-equips the previous gun if the
 * trial gun was not bought, and 5 seconds later offers the trial gun for sale.
 */
using System;
using UnityEngine;

[Serializable]
public class TrialGunModel
{
    private string iD;
    private System.DateTime date;
    private int remainCount;
    private ItemTypes type;
    private string previousEquiedID = null;
    public TrialGunModel(){}

    public TrialGunModel(BaseItemModel gm)
    {
        iD = gm.ID;
        type = gm.Type;
        // Expiry is one day from now, taken from NetworkTime, or from the device's UTC clock when
        // NetworkTime gives null.
        date = ((DateTime?)NetworkTime.UtcNow).GetValueOrDefault(DateTime.UtcNow).AddDays(1d);
        previousEquiedID = null ;
        RemainCount = 1;
    }

    /// <summary>
    /// 试用枪的ID
    /// </summary>
    public string ID { get{return iD;} set{iD = value;} }
    
    /// <summary>
    /// 试用枪的到期时间
    /// </summary>
    public System.DateTime Date { get { return date; } set { date = value; } }
    /// <summary>
    /// 试用枪是否在装备
    /// </summary>
    public bool IsEquiped { get { var guns = ItemsDataBase.Instance.GetEquipedGuns(); var g = guns[(int)Type]; return g != null && String.Equals(g.ID, ID); } }
    /// <summary>
    /// 试用枪是否拥有
    /// </summary>
    public bool IsPurchased { get { var gs = ItemsDataBase.Instance.GetAllGunsByType(Type); var g = Array.Find(gs, a => String.Equals(a.ID, ID)); return g != null && g.IsPurchased; } }
    /// <summary>
    /// 试用枪剩余数量
    /// </summary>
    public int RemainCount
    {
        get
        {
            return remainCount;
        }
        set
        {
            // Equal values are ignored, so setting the same count twice has no side effects.
            if (remainCount == value)
                return;
            // A decrease is dropped unless the trial gun is equipped and a previous gun is
            // recorded, so the result screens' decrement does nothing when the trial gun was not
            // in use.
            if (remainCount > value)
            {
                if (!IsEquiped || String.IsNullOrEmpty(previousEquiedID))
                    return;
            }
            remainCount = value;
            if (remainCount == 0)
            {
                // Searches the guns of the same type for both the trial gun and the previously
                // equipped gun, stopping once both are found.
                GunModel[] gms = ItemsDataBase.Instance.GetAllGunsByType(Type);
                GunModel g = null, pg = null;
                for (int i = 0; i < gms.Length; i++)
                {
                    if (gms[i].ID == ID)
                        g = gms[i];
                    if (gms[i].ID == PreviousEquiedID)
                        pg = gms[i];
                    if (g != null && pg != null)
                        break;
                }
                // Only an unbought trial gun gives way to the previous gun; a bought one stays
                // equipped.
                if (!g.IsPurchased)
                    ItemsDataBase.Instance.Equip(pg);
                // With the previous ID cleared, later decreases are ignored.
                PreviousEquiedID = null;
                string msg = String.Format(Localization.Get("msg-onsale"),Localization.Get(TrialGunManager.Instance.TrialGun.ID));
                // After 5 s a sale prompt opens; OK switches to the gun selection screen on this
                // gun and, half a second later, loads the empty scene.
                vp_Timer.In(5,()=> { UIMessage.ShowWemonConform(msg, "lb-sale-info", "Cancel", (r) => {
                    if (r == UIMessage.ConformEnum.OK)
                    {
                        UIController.Instance.StateMachine.changeState<SelectGunsUIState>(true).ShowGunByID(TrialGunManager.Instance.TrialGun.ID, false);
                        vp_Timer.In(0.5f, () => { Application.LoadLevelAsync(GameScene.EmptyScene.ToString()); });
                    }
                }, true);
                },null);
                
            }
        }
    }
    /// <summary>
    /// 试用枪枪的类型
    /// </summary>
    public ItemTypes Type { get { return type; } set { type = value; } }
    /// <summary>
    /// 上次装备的试用枪的ID
    /// </summary>
    public string PreviousEquiedID { get { return previousEquiedID; } set { previousEquiedID = value; } }
}
