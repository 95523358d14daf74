/*
 * Wraps an NGUI slider used as a bar: it can shorten the bar's background relative to its starting
 * width, set the main and sub fill, change the label and toggle the object. Each public setter
 * except SetSubSliderValue runs Init first if it hasn't run yet. This lets those setters work
 * before Awake, with m_GameObject acting as the initialized flag.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class FPSGunSlider : MonoBehaviour
{
    UISlider slider;
    public UISlider subSlider;

    int defaultLenght;

    public GameObject m_GameObject { get; private set; }

    public UILabel label;

    void Awake()
    {
        if (m_GameObject == null)
        {
            Init();
        }
    }

    void Init()
    {
        slider = GetComponent<UISlider>();
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
        m_GameObject = gameObject;
        // Recorded once, so every SetSliderLength call scales from the starting width rather than
        // from the current one.
        defaultLenght = slider.backgroundWidget.width;
    }

    public void SetSliderLength(float targetLengthPencentage)
    {
        if (m_GameObject == null)
        {
            Init();
        }
        // A starting width of 200 with 0.5 gives 100; input is clamped to 0..1 first.
        int targetLenth = Mathf.RoundToInt(Mathf.Clamp01(targetLengthPencentage) * defaultLenght);

        slider.backgroundWidget.width = targetLenth;
    }

    public void SetSubSliderValue(float subSliderValuePencentage)
    {
        subSlider.value = Mathf.Clamp01(subSliderValuePencentage);

    }

    public void SetSliderValue(float sliderValuePencentage)
    {
        if (m_GameObject == null)
        {
            Init();
        }
        slider.value = Mathf.Clamp01(sliderValuePencentage);
    }


    public void SetLabelText(string localizedText)
    {
        if (m_GameObject == null)
        {
            Init();
        }
        label.text = localizedText;
    }

    public void SetActive(bool isActive)
    {
        if (m_GameObject == null)
        {
            Init();
        }
        m_GameObject.SetActive(isActive);
    }


}
