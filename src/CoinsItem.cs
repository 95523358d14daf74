/*
 * Shop entry that sells coins for diamonds. On enable it shows the diamond price and gets the coin
 * amount from GameController.ConverDiamondToCash. On click it asks for confirmation, then grants
 * coins only when the diamond deduction returns true, and otherwise shows the not-enough-diamonds
 * message.
 */
using UnityEngine;

public class CoinsItem : MonoBehaviour {
    public UILabel PriceLabel;

    public UILabel DescriptionLabel;

    public CoinsItemModel item;

    [System.Serializable]
    public class CoinsItemModel
    {
        /// <summary>
        /// Hidden because RefreshData recomputes it from diamondPrice on every enable.
        /// </summary>
        [HideInInspector]
        public int coinsReward;
        public int diamondPrice;
    }


    void Awake()
    {
       
    }

    void OnEnable()
    {
        RefreshData();
    }

    void RefreshData()
    {
        PriceLabel.text = item.diamondPrice.ToString();
        item.coinsReward = GameController.ConverDiamondToCash(item.diamondPrice);
        DescriptionLabel.text = item.coinsReward + " " + Localization.Get("lb-result-coins");
    }

    void OnClick()
    {

               UIMessage.ShowConform(string.Format( Localization.Get("lb-message-purchasecoins"),item.diamondPrice,item.coinsReward),(r)=>{
                   if(r == UIMessage.ConformEnum.OK){
                       if (GameController.PlusOrMinusPlayerDiamond(-item.diamondPrice))
                       {
                           GameController.PlusOrMinusPlayerCash(item.coinsReward);
                       }else{
                           UIMessage.ShowNotEnoughDiamons(null);
                       }
                       }
                   
               },true);
    }
}
