/*
 * Upgradeable weapon model whose base stats come from table setters. The level, purchase and equip
 * values persist through SavePropertie, and current, next-level and max-level figures are derived
 * on each read from CurrentLevel and Type via CaculateGunProperties. Init must run before any
 * change is saved, because SavePropertie ignores calls made earlier. TulletModel adds a fire rate
 * that grows with level.
 */
using UnityEngine;
using System;

/// <summary>
///  Any kind of model that can be upgraded,such like that, they have a default damage, maxium level,static DPS,
///  currently level, currently DPS ,currently damage ,next level damage and upgrade price
/// </summary>
[System.Serializable]
public abstract class AbstractTulletModel : BaseItemModel {

    /// <summary>
    /// The dmg.,无升级之前所对应的伤害
    /// </summary>
    private float damage;

    /// <summary>
    ///射击频率 
    /// </summary>
    protected float frequencyPerMin;

    /// <summary>
    /// The range,bullet's distance
    /// </summary>
    private float range;

    /// <summary>
    /// The max level.
    /// </summary>
    private int maxLevel;

    /// <summary>
    /// The upgrade parameter.,升级费用的参数
    /// </summary>
    private float upgradeParameter;

    /// <summary>
    /// The index of the current.
    /// </summary>
    private int currentLevel;

    /// <summary>
    /// The is purchased.
    /// </summary>
    private bool isPurchased;

    /// <summary>
    /// The is eduip.
    /// </summary>
    private bool isEquiped;

    public int MaxLevel {
        get {
            return maxLevel;
        }
        set {
            maxLevel = value;
        }
    }

    public float Damage {
        get {
            return damage;
        }

        set {
            damage = value;
        }
    }

    public virtual float FrequencyPerMin {
        get {
			return frequencyPerMin;
        }

        set {
			frequencyPerMin = value;
        }
    }

    public virtual float Range {
        get {
            return range;
        }

        set {
            range = value;
        }
    }

    public float UpgradeParameter {
        get {
            return upgradeParameter;
        }

        set {
            upgradeParameter = value;
        }
    }

	protected float maxLevelDamage;
    public bool IsPurchased {
        get {
            return isPurchased;
        }

        set {
            // Only a change from false to true is applied and saved, so a purchase cannot be
            // undone through this property.
            if (!isPurchased && isPurchased != value) {
                isPurchased = value;
                SavePropertie("IsPurchased", isPurchased);
            }

        }
    }

    public bool IsEquiped {
        get {            
            return isEquiped;
        }

        set {
            if (isEquiped != value) {
                isEquiped = value;
                SavePropertie("IsEquiped", isEquiped);
            }

        }
    }

    /// <summary>
    /// The Column setters parse table text straight into the fields without saving, and text that
    /// does not parse gives false.
    /// </summary>
    public string IsEquipedColumn {
        set {
            
            bool.TryParse(value, out isEquiped);
        }
    }

    public string IsPurchasedColumn {
        set {
           
            bool.TryParse(value, out isPurchased);

        }
    }

    public virtual int CurrentLevel {
        get {
            return currentLevel;
        }

        set {
            if (currentLevel != value) {
                currentLevel = value;

                // Saved under the key GunLevel, which Init reads back.
                SavePropertie("GunLevel", currentLevel);
            }
        }
    }



	public virtual float CurrentDamage {
		get {
			// Example: Damage 40 at level 4 gives 40 × 1.2 = 48; the formula returns 0 for types
			// it does not list.
			return CaculateGunProperties.CaculateDamage (CurrentLevel, Damage, Type);
		}
	}

	public virtual float NextLevelDamage {
		get {
			if (CurrentLevel < MaxLevel) {
				return CaculateGunProperties.CaculateDamage (CurrentLevel + 1, Damage, Type);
			}
			// 0 marks that no further level exists.
			return 0f;
		}
	}

	public virtual float MaxLevelDamage {
		get {
			// Cached after the first nonzero result.
			if (maxLevelDamage == 0) {
				maxLevelDamage = CaculateGunProperties.CaculateDamage (MaxLevel, Damage, Type);
			}
			return maxLevelDamage;
		}
	}




    public virtual int CurrentUpgradePrice {
        get {
            // Example: UpgradeParameter 5 at level 2 costs 100 × 1.5 × 9 = 1350, rounded to the
            // nearest integer.
            return CaculateGunProperties.CaculateUpgradeProce(CurrentLevel, UpgradeParameter);
        }
    }

    public override ItemTypes Type {
        get {
            return ItemTypes.Tullet;
        }

        // Writes are ignored, so Type always reports Tullet unless a subclass overrides it.
        set {

        }
    }
    public override void Init() {
        if (isInited) return;
        isInited = true;
        // Current values act as defaults, and because isInited is already true the setters save
        // any loaded value that differs. A loaded false cannot clear an IsPurchased that is
        // already true.
        IsPurchased = LoadPropertie<bool>("IsPurchased", IsPurchased);
        IsEquiped = LoadPropertie<bool>("IsEquiped", IsEquiped);

        CurrentLevel = LoadPropertie<int>("GunLevel", CurrentLevel);
    }
}

public class TulletModel : AbstractTulletModel {
    public override float FrequencyPerMin {
        get {
			// Reads return the base plus 10 per level, and writes store the base. Example: a base
			// of 300 at level 5 reads 350.
			return CaculateGunProperties.CaculateTulletFrequencyPerMin (CurrentLevel, frequencyPerMin);
        }

        set {
			frequencyPerMin = value;
        }
    }

    public float NextLevelFrequencyPerMin {
        get {
            if (CurrentLevel < MaxLevel) {
				return CaculateGunProperties.CaculateTulletFrequencyPerMin(CurrentLevel + 1, frequencyPerMin);
            }

            return 0f;
        }
    }

    public float MaxLevelFrequencyPerMin {
		get {
			// Computed on every read, with no caching.
			return CaculateGunProperties.CaculateTulletFrequencyPerMin(MaxLevel, frequencyPerMin);
		}
    }
}
