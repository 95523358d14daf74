using System;
using UnityEngine;


[System.Serializable]
public class BaseItemModel  {

    private string iD;   
	

	/// <summary>
	/// The item type.
	/// </summary>
	protected ItemTypes type;

	/// <summary>
	/// The gold price.
	/// </summary>
	private int  cashPrice;         

	protected bool   isInited;

	private int unloclkLevel;
    
    #region Propertie   

      

    /// <summary>
    /// Gets the item I.
    /// </summary>
    /// <returns>The I.</returns>
    public string ID
	{
		get {
            // Throws if the ID was never assigned, since the field starts null.
            return iD.Trim();
		}

		set{
            iD = value.Trim();
		}
	}

    public int CashPrice {
        get {
            return cashPrice;
        }

        set {
            cashPrice = value;
        }
    }

    /// <summary>
    /// Gets the type of the item.
    /// </summary>
    /// <returns>The item type.</returns>
    public virtual ItemTypes Type {
        get {
            return type;
        }
        set {
			type = value;
        }
    }
  
    /// <summary>
    /// Gets the diamond price.
    /// </summary>
    /// <returns>The diamond price.</returns>
    public int DiamondPrice {
        get {
            return GameController.ConverCashToDiamond(CashPrice);
        }
    }

	/// <summary>
	/// Gets or sets the unlock level.
	/// </summary>
	/// <value>The unlock level.</value>
	public int UnlockLevel {
		get {
			return unloclkLevel;
		}
		
		set {
			unloclkLevel = value;
		}
	}
    #endregion

    #region interface
	/// <summary>
	/// Init this instance.
	/// </summary>
	public virtual void Init() {
        if (isInited) return;
		isInited = true;
	}
    /// <summary>
    /// Writes are skipped until Init has run, so setters used while loading configuration do not
    /// touch storage.
    /// </summary>
    protected void SavePropertie(string propertieName, object value) {
        if (!isInited) return;
        // Keys are ID plus property name in the "Items" section, so two items with the same ID
        // share stored state.
        xDataPrefs.Set("Items", ID + propertieName, value);
        // Flushes all storage on every change.
        xDataPrefs.SaveAll();

	}

	protected T LoadPropertie<T>(string propertieName, T defaultValue) {
		return xDataPrefs.Get<T> ("Items", ID + propertieName, defaultValue);

	}
	#endregion

   


}
