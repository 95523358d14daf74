/*
 * Consumable item whose stock count is saved each time it changes and loaded in Init; Use spends
 * one unit.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemModel : BaseItemModel {

	private int itemsStock = 3;

	private string description = string.Empty;

	public ItemModel(){

	}
  
    public string Description {
        get {
            return description;
        }

        set {
            description = value;
        }
    }

    public int ItemsStock {
		get {
			return itemsStock;
		}
	
		set {
			itemsStock = value;
            SavePropertie("ItemsStock", itemsStock);
		}
	}
    
   
    

    public override ItemTypes Type {
        get {

            return ItemTypes.Item;
        }
    }

    public override void Init() {
        if (isInited) return;
        isInited = true;
        // The assignment runs after isInited is set, so the loaded value, which defaults to 3, is
        // written straight back to storage.
        ItemsStock = LoadPropertie<int>("ItemsStock", itemsStock);

    }

    public bool Use() {

        // At zero stock nothing changes and false is returned.
        if (ItemsStock > 0) {
            ItemsStock--;

            return true;
        }

        return false;
    }   
 
}
