#if UNITY_IAP || UNITY_ANDROID
using UnityEngine;
using System.Collections.Generic;
using System;

namespace IAP{
	[Serializable]
	public class IAPBase{
		public IAPSKU SKU;
		public bool NonConsumable;
		public bool Subscription;
		public string SpriteName;
		public bool Invisible;
		public string Sku{
			get{
				return this.SKU.ToString();
			}
		}
	}
	
	[Serializable]
	public class IAPObject : IAPBase{		
		public string StoreSku;

		[Serializable]
		public class IAPExtra{
			public IAPStore Store;
			public bool Unavailable;
			public string StoreSku;
		}

		private int? eIdx;

		public List<IAPExtra> Extras;

		IAPExtra Extra{
			get{
				if(!eIdx.HasValue){
					eIdx = Extras.FindIndex(extra=>extra.Store==IAPStore.ChinaTelecom);
				}

				if(eIdx.Value>-1){
					return Extras[eIdx.Value];
				}else{
					return new IAPExtra();
				}
			}
		}

		public string RealStoreSku{
			get{
				return string.IsNullOrEmpty(Extra.StoreSku)?StoreSku:Extra.StoreSku;
			}
		}

		public bool Available{
			get{
				return !Extra.Unavailable;
			}
		}
	}
}
#endif
