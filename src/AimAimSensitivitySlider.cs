/*
 * Binds an NGUI slider to GameController.AimSensitivity with an offset of 0.5, so a sensitivity of
 * 0 sits at the slider's midpoint. Update re-reads the value every frame, and OnEnable calls it
 * once so the first display is correct.
 */
using UnityEngine;

public class AimAimSensitivitySlider : MonoBehaviour
{
    UISlider aimAimSensitivitySlider;
    void Awake()
    {
        aimAimSensitivitySlider = GetComponent<UISlider>();
        EventDelegate.Add(aimAimSensitivitySlider.onChange, OnAimAimSensitivityChange);
    }

    void OnEnable()
    {
        Update();
    }

    public void OnAimAimSensitivityChange()
    {
        GameController.AimSensitivity = aimAimSensitivitySlider.value - 0.5f;
    }


    void Update()
    {
        aimAimSensitivitySlider.value = GameController.AimSensitivity + 0.5f;
    }
}
