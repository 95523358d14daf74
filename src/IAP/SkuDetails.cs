/*
 * Holds an item's price, title and description keyed by an IAPSKU enum value. An explicit cast
 * builds one from OnePF.SkuDetails, and a sku string with no matching enum name makes the
 * constructor throw.
 */
using UnityEngine;
using System;

namespace IAP{
	[Serializable]
	public class SkuDetails{
		public IAPSKU SKU;
		public string Price;
		public string Title;
		public string Description;
		public SkuDetails (string sku, string price, string title, string description)
		{
			this.SKU = (IAPSKU)Enum.Parse(typeof(IAPSKU),sku);
			this.Price = price;
			this.Title = title;
			this.Description = description;
		}
		
		public string Sku{
			get{
				return this.SKU.ToString();
			}
		}
		
		public static explicit operator SkuDetails (OnePF.SkuDetails o)
		{
			return new SkuDetails(o.Sku,o.Price,o.Title,o.Description);
		}
	}
}
