/*
 * Dialog with two buttons and a close button, driven through the Messenger under the name set in
 * the inspector. Each message stores two callbacks, sets the text and fades the dialog in. Any
 * button fades it out, and the object deactivates only when the reverse fade ends. Without a
 * messenger name, the object destroys itself in Awake.
 */
using System;
using UnityEngine;

/// <summary>
/// 带关闭按钮的消息框
/// </summary>
public class MessageWith2ButtonAndClose : MonoBehaviour
{
    #region 可序列化的属性

    /// <summary>
    /// 注册的信使
    /// </summary>
    [SerializeField]
    private string registeredMessener = null;

    [SerializeField]
    private UILabel msgLabel;
    #endregion

    #region 保护 的变量

    private GameObject GameObject;
    private TweenAlpha tween;
    /// <summary>
    /// 按钮1的点击事件
    /// </summary>
    private Action button1;
    /// <summary>
    /// 按钮2的点击事件
    /// </summary>
    private Action button2;

    #endregion

    #region 事件

    private void Awake() 
    {
        GameObject = gameObject;
        if (string.IsNullOrEmpty(registeredMessener)) 
        {
            Destroy(GameObject);
            return;
        }
        //注册消息框的信使
        Messenger.AddListener<string, Action, Action>(registeredMessener, ShowMessage);
        // The alpha tween is built once, parked at 0 and disabled, so every ShowMessage fades in
        // from fully transparent.
        tween = TweenAlpha.Begin(gameObject, 0.3f, 1f);
        tween.from = 0;
        tween.value = 0;
        tween.enabled = false;
        tween.SetOnFinished(OnTweenFinished);
        // Deactivates only after registering, so the listener stays in place while the dialog is
        // hidden.
        GameObject.SetActive(false);
    }

    #endregion

    #region 消息池

    /// <summary>
    /// 显示消息
    /// </summary>
    /// <param name="localizedMsg">本地化后的消息</param>
    /// <param name="onClickButton1">点击按钮1的事件</param>
    /// <param name="onClickButton2">点击按钮2的事件</param>
    private void ShowMessage(string localizedMsg,Action onClickButton1, Action onClickButton2)
    {
        // A new message replaces any callbacks still pending from the previous one.
        this.button1 = onClickButton1;
        this.button2 = onClickButton2;
        GameObject.SetActive(true);
        tween.PlayForward();
        msgLabel.text = localizedMsg;
    }

    private void OnTweenFinished()
    {
        // Only the fade-out hides the object; when the fade-in ends, the dialog stays shown.
        if (tween.direction == AnimationOrTween.Direction.Reverse)
            GameObject.SetActive(false);
    }

    private void Hide()
    {
        tween.PlayReverse();
    }

    #endregion

    #region 公开的方法

    /// <summary>
    /// 按钮1的点击方法
    /// </summary>
    public void OnButton1Clicked()
    {
        if (button1 != null)
            button1();
        // Cleared after use, so a second click during the fade-out does not call it again.
        button1 = null;
        Hide();
    }
    /// <summary>
    /// 按钮2的点击方法
    /// </summary>
    public void OnButton2Clicked()
    {
        if (button2 != null)
            button2();
        button2 = null;
        Hide();
    }
    /// <summary>
    /// 关闭按钮的点击方法
    /// </summary>
    public void OnCloseButtonClicked()
    {
        // Closing calls neither callback.
        Hide();
    }

    #endregion
}
