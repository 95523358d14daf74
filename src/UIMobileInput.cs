/*
 * Moves the input's panel up 200 units while the field is selected and back down when deselected.
 */
using UnityEngine;

public class UIMobileInput : UIInput {

    protected override void OnSelect(bool isSelected)
    {
        base.OnSelect(isSelected);
        if (isSelected)
            label.panel.transform.localPosition += new Vector3(0, 200, 0);
        else
            label.panel.transform.localPosition -= new Vector3(0, 200, 0);
            
    }
    

}
