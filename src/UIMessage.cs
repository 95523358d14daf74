/*
 * Singleton MonoBehaviour that queues popup messages: a drop-down notice, an alert and two confirm
 * dialogs. Each static Show method wraps the text in a MessageModel and adds it to an EventList,
 * whose Add and RemoveAt fire OnChange. The matching DoShow handler displays the head of its queue
 * only when that panel is inactive. Closing a popup hides its panel before the head is removed, so
 * the removal's notification shows the next message. Awake must run before any Show call because
 * they go through Instance; the progress overlay bypasses the queues.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 显示消息提示的GameObject。可以分为模态消息，非模态消息。
/// i.e. 弹出窗体是模态消息框，弹出窗体需要用户做出响应才可消失；非模态消息框为非模态消息框，在指定显示事件后消失。
/// </summary>
public class UIMessage : MonoBehaviour 
{
    /// <summary>
    /// Conform的可能的返回结果。
    /// </summary>
    public enum ConformEnum
    {
        OK,
        Cancel
    }

    /// <summary>
    /// Set in Awake, so the last UIMessage to wake becomes the instance.
    /// </summary>
    protected static UIMessage m_Instance;
    public static UIMessage Instance
    {
        get
        {
            return m_Instance;
        }
    }

    #region DropDownMessage非模态消息显示控件

    public UIPanel DropDownMessagePanel;
    public UITweener DropDownMessageTweener;
    public UILabel DropDownMessageLabel;
    public static bool mIsDirty = true;

    /// <summary>
    /// 显示非模态消息。
    /// </summary>
    /// <param name="msg">消息内容。</param>
    /// <param name="callBack">消失时的回调函数。</param>
    /// <param name="isLocalized">消息内容是否需要本地化。</param>
    public static void ShowDropDownMessage(string msg, Action callBack = null, bool isLocalized = true)
    {
        MessageModel message = new MessageModel();

        // With isLocalized false, msg is treated as a key and replaced by its Localization.Get
        // text; otherwise it is shown as given.
        if (!isLocalized)
        {
            msg = Localization.Get(msg);
        }

        message.msg = msg;
        message.callBack = callBack;

        // Adding fires OnChange, so the message appears at once if no drop-down is on screen and
        // waits in the queue otherwise.
        Instance.DropDownMessageQueue.Add(message);
    }
    //UIAlert类的消息队列。
    private EventList<MessageModel> DropDownMessageQueue = new EventList<MessageModel>();
    //显示消息队列中的第一个消息。
    private void DoShowDropDownMessage()
    {
        // An active panel means the head message is still on screen; the next one shows when the
        // head is removed.
        if (DropDownMessagePanel.cachedGameObject.activeInHierarchy)
        {
            return;
        }
        if (DropDownMessageQueue.Count > 0)
        {
            DropDownMessagePanel.cachedGameObject.SetActive(true);
            MessageModel message = DropDownMessageQueue[0];
            DropDownMessageLabel.text = message.msg;
            // Rewinding before each play lets one tweener serve every message; Init binds its
            // onFinished to DropDownTweenerOnFinish.
            DropDownMessageTweener.ResetToBeginning();
            DropDownMessageTweener.Play(true);
        }
    }
    // 移除非模态消息展示事件队列第一个元素。
    private void DropDownTweenerOnFinish()
    {
        //回调
        if (DropDownMessageQueue[0].callBack != null)
        {
            // The callback runs while its message is still at the head of the queue.
            DropDownMessageQueue[0].callBack();
        }

        // The panel must be deactivated before RemoveAt, because the removal's OnChange runs
        // DoShowDropDownMessage, which returns early while the panel is active.
        DropDownMessagePanel.cachedGameObject.SetActive(false);
        //移除并且显示下一条alert消息
        DropDownMessageQueue.RemoveAt(0);
    }

    #endregion

    #region alert警告消息弹出窗体

    // AlertUI显示控件。
    public GameObject Alert;
    public UILabel AlertLabel;
    
    /// <summary>
    /// 向消息队列添加alert消息。
    /// </summary>
    /// <param name="msg">消息内容。</param>
    /// <param name="callBack">消息消失时的回调函数。</param>
    /// <param name="isLocalized">消息内容是否需要本地化处理。</param>
    public static void ShowAlert(string msg, Action callBack = null, bool isLocalized = true)
    {
        MessageModel message = new MessageModel();

        if (!isLocalized)
        {
            msg = Localization.Get(msg);
        }

        message.msg = msg;
        message.callBack = callBack;

        // Adding triggers DoShowAlert through OnChange.
        Instance.AlertQueue.Add(message);
    }

    //UIAlert类的消息队列。
    private EventList<MessageModel> AlertQueue = new EventList<MessageModel>();

    //显示消息队列中的第一个消息。
    public AudioClip alertAudio;
    private void DoShowAlert()
    {
        if (Alert.activeInHierarchy)
        {
            return;
        }
        if (AlertQueue.Count > 0)
        {
            MessageModel message = AlertQueue[0];
            AlertLabel.text = message.msg;
            // The alert stays at the head of the queue until OK is pressed.
            UIPanelSwitcher.AlphaShow(Alert);
            NGUITools.PlaySound(alertAudio);
        }
    }

    //Alert确认按钮的OnClick事件响应函数。
    public void OnAlertOKButtonClicked()
    {
        // AlphaHide deactivates Alert before calling AlertTweenerOnFinish, so the next alert is
        // able to show.
        UIPanelSwitcher.AlphaHide(Alert, AlertTweenerOnFinish);
    }

    // 移除alert展示事件队列第一个元素。
    private void AlertTweenerOnFinish()
    {
        //移除并且显示下一条alert消息
        MessageModel msg = AlertQueue[0];
        // Removing first shows the next alert through OnChange, before this message's callback
        // runs.
        AlertQueue.RemoveAt(0);
        //回调
        if (msg.callBack != null)
        {
            msg.callBack();
        }
    }
    #endregion

    #region conform确认消息弹出窗体

    // ConformUI显示控件。
    public GameObject Conform;
    public UILabel ConformLabel;
    public UILabel OKLabel;
    public UILabel CancelLabel;
    public AudioClip conformAudio;

    /// <summary>
    /// 添加Conform消息到消息队列，如果消息队列中没有消息，则显示该消息。
    /// </summary>
    /// <param name="msg">消息内容。</param>
    /// <param name="callBack">消失时的回调函数。</param>
    /// <param name="isLocalized">消息内容是否需要本地化。</param>
    public static void ShowConform(string msg, Action<ConformEnum> callBack = null, bool isLocalized = true)
    {
        // The empty captions fall back to the Yes and No keys through the MessageModel setters.
        ShowConform(msg, string.Empty, string.Empty, callBack, isLocalized);
    }

    /// <summary>
    /// 添加Conform消息到消息队列，如果消息队列中没有消息，则显示该消息。
    /// </summary>
    /// <param name="msg">消息内容。</param>
    /// <param name="callBack">消失时的回调函数。</param>
    /// <param name="isLocalized">消息内容是否需要本地化。</param>
    public static void ShowConform(string msg,string okLabel,string cancelLabel, Action<ConformEnum> callBack = null, bool isLocalized = true)
    {
        if (!isLocalized)
        {
            msg = Localization.Get(msg);
        }

        MessageModel message = new MessageModel();
        message.msg = msg;
        message.OKLabel = okLabel;
        message.CancelLabel = cancelLabel;
        message.argCallBack = callBack;

        Instance.ConformQueue.Add(message);
 
    }

    /// <summary>
    /// 显示金钱不足消息。
    /// </summary>
    /// <param name="callBack">按钮点击事件回调。</param>
    public static void ShowNotEnoughCoins(Action<ConformEnum> callBack)
    {
        // The key is looked up here, so ShowConform receives finished text with isLocalized left
        // true.
        ShowConform(Localization.Get("NotEnoughCoins"), callBack);
    }

    /// <summary>
    /// 显示钻石不足消息。
    /// </summary>
    /// <param name="callBack">按钮点击事件回调。</param>
    public static void ShowNotEnoughDiamons(Action<ConformEnum> callBack)
    {
        ShowConform(Localization.Get("NotEnoughDiamons"), callBack);
    }

    /// <summary>
    /// 显示既没有金钱也没有钻石的消息。
    /// </summary>
    /// <param name="callBack">按钮点击事件回调。</param>
    public static void ShowNotEnoughCoinsAndDiamons(Action<ConformEnum> callBack)
    {
        ShowConform(Localization.Get("NotEnoughCoinsAndDiamons"), callBack);
    }

    //UIConform类的消息队列。
    private EventList<MessageModel> ConformQueue = new EventList<MessageModel>();
    //显示消息队列中的第一个消息。
    private void DoShowConform()
    {
        if (Conform.activeInHierarchy)
        {
            return;
        }
        if (ConformQueue.Count > 0)
        {
            MessageModel message = ConformQueue[0];
            // Button captions are always treated as localization keys, unlike the message.
            OKLabel.text = Localization.Get(message.OKLabel);
            CancelLabel.text = Localization.Get(message.CancelLabel);
            ConformLabel.text = message.msg;
            UIPanelSwitcher.AlphaShow(Conform);
            NGUITools.PlaySound(conformAudio);
        }
    }

    // 移除Conform展示事件队列第一个元素。
    private void ConformTweenerOnFinish()
    {
        //移除并且显示下一条alert消息
        ConformQueue.RemoveAt(0);
    }
    //Conform的确认按钮OnClick相应事件。
    public void OnConform()
    {
        // The callback runs at once, before the fade-out ends, while the message is still at the
        // head. Clearing it stops a repeated click before the removal from invoking it again.
        UIPanelSwitcher.AlphaHide(Conform, ConformTweenerOnFinish);
        //回调
        if (ConformQueue[0].argCallBack != null)
        {
            ConformQueue[0].argCallBack(ConformEnum.OK);
            ConformQueue[0].argCallBack = null;
        }
    }

    //Conform的取消按钮OnClick的响应事件。
    public void OnCancel()
    {
        // Same flow as OnConform, but it reports Cancel.
        UIPanelSwitcher.AlphaHide(Conform, ConformTweenerOnFinish);
        //回调
        if (ConformQueue[0].argCallBack != null)
        {
            ConformQueue[0].argCallBack(ConformEnum.Cancel);
            ConformQueue[0].argCallBack = null;
        }
    }

    #endregion

    #region Progressing模态loading展示

    public GameObject Progressing;

    /// <summary>
    /// 显示系统模态loading信息。
    /// <remarks>需要手动关闭。</remarks>
    /// </summary>
    public static void ShowProgressing()
    {
        // Not queued: each call fades the overlay in and starts the device activity indicator, and
        // HideProgressing must be called to remove both.
        UIPanelSwitcher.AlphaShow(Instance.Progressing);
        Handheld.StartActivityIndicator();
    }

    /// <summary>
    /// 隐藏系统loading提示。
    /// </summary>
    public static void HideProgressing()
    {
        UIPanelSwitcher.AlphaHide(Instance.Progressing);
        Handheld.StopActivityIndicator();
    }

    #endregion
    
    #region WemonConform确认消息弹出窗体

    /// <summary>
    /// A second confirm dialog with its own panel and queue; it shares conformAudio and the same
    /// show, answer and remove flow as Conform.
    /// </summary>
    public GameObject WemonConform;
    public UILabel WemonConformLabel;
    public UILabel WemonOKLabel;
    public UILabel WemonCancelLabel;

    /// <summary>
    /// 添加WemonConform消息到消息队列，如果消息队列中没有消息，则显示该消息。
    /// </summary>
    /// <param name="msg">消息内容。</param>
    /// <param name="callBack">消失时的回调函数。</param>
    /// <param name="isLocalized">消息内容是否需要本地化。</param>
    public static void ShowWemonConform(string msg, string okLabel, string cancelLabel, Action<ConformEnum> callBack = null, bool isLocalized = true)
    {
        if (!isLocalized)
        {
            msg = Localization.Get(msg);
        }

        MessageModel message = new MessageModel();
        message.msg = msg;
        message.OKLabel = okLabel;
        message.CancelLabel = cancelLabel;
        message.argCallBack = callBack;

        Instance.WemonConformQueue.Add(message);
    }

    //UIConform类的消息队列。
    private EventList<MessageModel> WemonConformQueue = new EventList<MessageModel>();
    //显示消息队列中的第一个消息。
    private void DoShowWemonConform()
    {
        if (WemonConform.activeInHierarchy)
        {
            return;
        }
        if (WemonConformQueue.Count > 0)
        {
            MessageModel message = WemonConformQueue[0];
            WemonOKLabel.text = Localization.Get(message.OKLabel);
            WemonCancelLabel.text = Localization.Get(message.CancelLabel);
            WemonConformLabel.text = message.msg;
            UIPanelSwitcher.AlphaShow(WemonConform);
            NGUITools.PlaySound(conformAudio);
        }
    }

    // 移除Conform展示事件队列第一个元素。
    private void WemonConformTweenerOnFinish()
    {
        //移除并且显示下一条alert消息
        WemonConformQueue.RemoveAt(0);
    }
    //Conform的确认按钮OnClick相应事件。
    public void OnWemonConform()
    {
        // Same callback handling as OnConform, applied to the WemonConform queue.
        UIPanelSwitcher.AlphaHide(WemonConform, WemonConformTweenerOnFinish);
        //回调
        if (WemonConformQueue[0].argCallBack != null)
        {
            WemonConformQueue[0].argCallBack(ConformEnum.OK);
            WemonConformQueue[0].argCallBack = null;
        }
    }

    //Conform的取消按钮OnClick的响应事件。
    public void OnWemonCancel()
    {
        UIPanelSwitcher.AlphaHide(WemonConform, WemonConformTweenerOnFinish);
        //回调
        if (WemonConformQueue[0].argCallBack != null)
        {
            WemonConformQueue[0].argCallBack(ConformEnum.Cancel);
            WemonConformQueue[0].argCallBack = null;
        }
    }

    #endregion

    void Awake()
    {
        // Assigned before Init so that Instance is usable as soon as Awake returns.
        m_Instance = this;
        Init();
    }

    /// <summary>
    /// 初始化UIMessage，在该方法被调用之前，所有Instance的公共方法不能被调用。
    /// <remarks>将会绑定相应的事件响应函数，以及指定Android下的Loading模式。
    /// <see cref="AndroidActivityIndicatorStyle.InversedLarge"/>是使用的Loading模式。
    /// <seealso cref="AndroidActivityIndicatorStyle"/>
    /// </remarks>
    /// </summary>
    private void Init()
    {
        //为当前Alert的DropDownMessageTweener的事件绑定回调函数。
        EventDelegate.Set(DropDownMessageTweener.onFinished, DropDownTweenerOnFinish);

        #region 初始化事件队列

        // Each queue's OnChange runs its DoShow method; this is how adding and removing messages
        // drives the display.
        this.DropDownMessageQueue.OnChange += this.DoShowDropDownMessage;
        this.AlertQueue.OnChange += this.DoShowAlert;
        this.ConformQueue.OnChange += this.DoShowConform;
        this.WemonConformQueue.OnChange += this.DoShowWemonConform;

        #endregion

        #region 设置Unity Android Loading的展示方式

        // Style of the Handheld activity indicator that ShowProgressing starts.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);

        #endregion
    }

    #region 内部类

    /// <summary>
    /// UIMessage类的内部类，包含一个信息需求的所有属性。
    /// </summary>
    private class MessageModel
    {
        #region 公共属性

        /// <summary>
        /// 消息框上要显示的消息或代码，具体是消息引用还是消息内容根据isLocalized确定。
        /// </summary>
        public string msg;
        /// <summary>
        /// Backing fields for the captions. They stay null until the properties are set, which only
        /// the confirm Show methods do.
        /// </summary>
        private string okLabel;
        private string cancelLabel;

        public string OKLabel
        {
            get { return okLabel; }
            set
            {
                // null or empty becomes Yes, which DoShowConform later passes to Localization.Get
                // as a key.
                if (string.IsNullOrEmpty(value))
                {
                    okLabel = "Yes";
                }
                else
                {
                    okLabel = value;
                }
            }
        }
        public string CancelLabel
        {
            get { return cancelLabel; }
            set
            {
                // null or empty becomes No.
                if (string.IsNullOrEmpty(value))
                {
                    cancelLabel = "No";
                }
                else
                {
                    cancelLabel = value;
                }
            }
        }
        /// <summary>
        /// 该消息弹框消失时的回调函数。
        /// </summary>
        public Action callBack;
        /// <summary>
        /// 该消息弹叉不消失时的回调函数，参数是消息响应的结果。
        /// </summary>
        public Action<ConformEnum> argCallBack;

        #endregion
    }

    /// <summary>
    /// 事件监听队列，可以在List发生变化的时候通过事件通知监听者。
    /// </summary>
    /// <typeparam name="T">List的泛型类参数。</typeparam>
    private class EventList<T> : List<T>
    {
        /// <summary>
        /// 委托类型。<see cref="OnChange"/>
        /// </summary>
        public event Action OnChange;

        /// <summary>
        /// 添加item到list。add事件发生后会通知事件监听者执行相应的方法。
        /// </summary>
        /// <param name="item"></param>
        public new void Add(T item)
        {
            // Add hides List.Add rather than overriding it, so only calls made through an
            // EventList reference notify; calls through a List<T> reference do not.
            base.Add(item);
            this.Notify();
        }

        /// <summary>
        /// 移除index位置的item。remove事件发生后会通知事件监听者执行相应的方法。
        /// </summary>
        /// <param name="index"></param>
        public new void RemoveAt(int index)
        {
            // Notifies after the removal, so listeners see the new head.
            base.RemoveAt(index);
            this.Notify();
        }

        private void Notify()
        {
            // Invokes the listeners only when at least one is subscribed.
            if (OnChange != null && OnChange.GetInvocationList().Length > 0)
            {
                this.OnChange();
            }
        }
    }

    #endregion
}
