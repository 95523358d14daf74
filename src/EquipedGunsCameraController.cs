/*
 * Keeps three anchors showing models of the currently equipped guns. Update polls the item
 * database every frame and assigns the result to EquipedGuns, whose setter compares slot by slot
 * and rebuilds only the slots that changed through RefreshGun, which destroys the old model and
 * clones the gun's prefab under that slot's anchor.
 */
using UnityEngine;

/// <summary>
/// Equiped guns camera controller.
/// 显示装备好的枪械
/// </summary>
public class EquipedGunsCameraController : MonoBehaviour 
{
	public Transform[] GunsAnchors;

	/// <summary>
	/// 正在显示的装备好的枪械
	/// </summary>
	GunModel[] equipedGuns = new GunModel[3];

	/// <summary>
	/// 正在显示的游戏对象
	/// </summary>
	GameObject[] showingGameObjects = new GameObject[3];

	public GunModel[] EquipedGuns
	{
			get { return equipedGuns; }
			set { 
				// The loop runs over the three slots, so the assigned array and GunsAnchors each
				// need at least three entries.
				for (int i = 0; i < equipedGuns.Length; i++)
				{
					if (equipedGuns[i] != value[i])
					{						
						equipedGuns[i] = value[i];
						RefreshGun(equipedGuns[i], GunsAnchors[i], ref showingGameObjects[i]);
					}
				}
				
			}
		}

	void Start () 
	{

	}

	void Update () 
	{
		EquipedGuns = ItemsDataBase.Instance.GetEquipedGuns();
	}

	/// <summary>
	/// 刷新枪械
	/// </summary>
	void RefreshGun(BaseItemModel gun, Transform parent, ref GameObject showingGameObj)
	{
		if (showingGameObj != null) {
			Destroy(showingGameObj);
		}
		// A null gun leaves its slot empty once the old model is destroyed.
		if (gun == null) {
			return;
		}
		// The prefab is loaded from Resources at "Items/" plus the gun ID, then cloned and reset
		// so it sits exactly on the anchor.
		showingGameObj = Resources.Load(string.Format("Items/{0}", gun.ID)
		                              ) as GameObject
									   ;

		showingGameObj = Instantiate(showingGameObj) as GameObject;
		Transform trans = showingGameObj.transform;
		trans.parent = parent;
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;

		vp_Layer.Set(showingGameObj, 8, true);
	}
}
