/*
 * Singleton that loads item, gun and tullet lists from tables named after their ItemTypes value,
 * sorted by CashPrice, and caches each list by type after the first query. While loading it calls
 * Init on every model and records the equipped tullet and the equipped gun for each gun-type slot.
 * Equip later moves the equipped flag between models. GetItem relies on the id lookup that the
 * first GetAllItems load builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsDataBase : MonoBehaviour
{
	Dictionary<ItemTypes, BaseItemModel[]> items = new Dictionary<ItemTypes, BaseItemModel[]>();
	
	TulletModel equipedTullet = null;
	/// <summary>
	/// One slot per gun type, indexed by the ItemTypes value cast to int, so gun types must map to
	/// 0, 1 and 2.
	/// </summary>
	GunModel[] equipedGuns = new GunModel[3];
	
	Dictionary<string, ItemModel> itemModelsDic;
	
	public static ItemsDataBase Instance{
		get{return Singleton<ItemsDataBase>.Instance;}
	}
	
	public ItemModel GetItem(string id){
		// The id dictionary is created only by the item query, so the first lookup triggers the
		// load; an unknown id throws KeyNotFoundException.
		if(itemModelsDic == null){
			GetAllItems();
		}
		
		return itemModelsDic[id];
	}
	
	public ItemModel[] GetAllItems(){
		
		BaseItemModel[] results;
		ItemModel[] goods = null;
		
		if(items.TryGetValue(ItemTypes.Item, out results)){
			// The cached array keeps its ItemModel[] runtime type through array covariance, so
			// this cast returns the same array.
			goods = results as ItemModel[];
		}
		else{
			itemModelsDic = new Dictionary<string, ItemModel>();
			
			goods = DatabaseManager.QuerySelectMany<ItemModel>(getSql(ItemTypes.Item));
			
			for (int i = 0; i < goods.Length; i++) {
				goods[i].Init();
				// Add throws if two items share an ID.
				itemModelsDic.Add(goods[i].ID, goods[i]);
			}
			
			items.Add(ItemTypes.Item, goods);
		}
		
		return goods;
	}
	
	public GunModel[] GetAllGunsByType(ItemTypes gunType){
		GunModel[] guns = null;
		BaseItemModel[] results;
		
		if(items.TryGetValue(gunType, out results)){
			guns = results as GunModel[];
		}
		else{
			guns = DatabaseManager.QuerySelectMany<GunModel>(getSql(gunType));
			
			for (int i = 0; i < guns.Length; i++) {
				guns[i].Type = gunType;
				guns[i].Init();
				// If several guns of one type are flagged as equipped, the last one in CashPrice
				// order takes the slot.
				if(guns[i].IsEquiped){equipedGuns[(int)gunType] = guns[i];}
					
			}
			
			items.Add(gunType, guns);
		}
		
		return guns;
	}
	
	public TulletModel[] GetAllTullets(){
		TulletModel[] tullets = null;
		BaseItemModel[] results;
		
		if(items.TryGetValue(ItemTypes.Tullet, out results)){
			tullets = results as TulletModel[];
		}
		else{
			tullets = DatabaseManager.QuerySelectMany<TulletModel>(getSql(ItemTypes.Tullet));
			
			for (int i = 0; i < tullets.Length; i++) {
				tullets[i].Init();
				if(tullets[i].IsEquiped){ equipedTullet = tullets[i];}
			}
			
			items.Add(ItemTypes.Tullet, tullets);
		}
		
		return tullets;
	}
	
	public GunModel[] GetEquipedGuns(){
		for (int i = 0; i < equipedGuns.Length; i++) {
			if(equipedGuns[i] == null){
				// Once a type's list is cached, this call returns it without rechecking, so a type
				// with no equipped gun leaves its slot null.
				GetAllGunsByType((ItemTypes)i);
			}
		}
		return equipedGuns;
	}
	
	public TulletModel GetEquipedTullet(){
		if(equipedTullet == null){
			GetAllTullets();
		}
		return equipedTullet;
	}
	
	/// <summary>
	/// Marks the model as equipped and clears the flag on the previous holder of its slot: the
	/// single tullet slot for Tullet, otherwise the gun slot for its type.
	/// </summary>
	public void Equip(TulletModel model){
		if(model == null){return;}
		model.IsEquiped = true;
		
		if(model.Type == ItemTypes.Tullet){
			if(equipedTullet != null){
				equipedTullet.IsEquiped = false;
			}
			equipedTullet = model;
			equipedTullet.IsEquiped = true;
		}
		else{
			if(equipedGuns[(int)model.Type] != null){
				equipedGuns[(int)model.Type].IsEquiped = false;
			}
			
			equipedGuns[(int)model.Type] = model as GunModel;
			equipedGuns[(int)model.Type].IsEquiped = true;
		}
	}
	
	private string getSql(ItemTypes type, string otherConditionSql = null){
		// Example: getSql(ItemTypes.Tullet) gives "select * from Tullet  order by CashPrice;", and
		// an optional condition goes between the table name and the order clause.
		return string.Format("select * from {0} {1} order by CashPrice;",type.ToString(),otherConditionSql);
	}
}
