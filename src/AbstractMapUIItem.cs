/*
 * Base for one entry in the map list. SetData stores the map model and a click callback, shows the
 * localized map name and renames the GameObject after the map's unlock index. Subclasses extend
 * SetData and OnClick, while the outline and unlock-fade tweens are started from outside.
 */
using System;
using UnityEngine;

public abstract class AbstractMapUIItem :MonoBehaviour
{
    [SerializeField]
    protected UILabel nameLabel;
    [SerializeField]
    protected UIWidget activeWidget;
    [SerializeField]
    private UITweener outLineTweener;  
    protected Action<GameMapModel> onClick;

    public virtual void SetData(GameMapModel m, System.Action<GameMapModel> onClick)
    {
        this.mapModel = m;
        this.onClick = onClick;
        nameLabel.text = Localization.Get(m.ID);
        // Zero-padded to three digits, so unlock index 7 gives "007"; MapUIStateNormalMode.begin
        // finds entries by exactly this name.
        name = string.Format("{0:d3}",m.UnLockIndex);
    }

    public void PlayUnLockAnimation()
    {
        // Fades the widget in from alpha 0 to 1 over one second.
        TweenAlpha tweener = TweenAlpha.Begin(activeWidget.cachedGameObject,1f,1f);
        tweener.from = 0f;
    }

    protected virtual void OnClick()
    {
        if (onClick != null)
        {
            onClick(mapModel);
        }
    }

    private Transform mTrans;
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public GameMapModel mapModel
    {
        get;
        set;
    }
   
    public void ShowOutLine()
    {
        outLineTweener.PlayForward();
    }

    public void HideOutLine()
    {
        outLineTweener.PlayReverse();
    }
}
