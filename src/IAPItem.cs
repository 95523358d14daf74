/*
 * Shop entry that shows its SKU details on NGUI labels and starts a purchase when clicked.
 */
using UnityEngine;

public class IAPItem : IAP.IAPItemBase
{
    public UILabel PriceLabel;

    public UILabel DescriptionLabel;

    public override IAP.IAPInfo Info
    {
        get
        {
            return base.Info;
        }
        set
        {
            base.Info = value;

            // Both labels are optional; each is filled only if assigned.
            if (PriceLabel)
            {
                PriceLabel.text = value.Details.Price;
            }
            if (DescriptionLabel)
            {
                DescriptionLabel.text = value.Details.Description;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    void OnClick()
    {
        // Progress is shown only when Purchase returns true; IAPItems hides it when the result
        // arrives.
        if (Purchase())
            UIMessage.ShowProgressing();
    }
}
