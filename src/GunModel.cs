/*
 * Extends the leveled tullet model with magazine size, reload time and splash range. It derives
 * current, next-level and max-level reload and ammo values, plus damage per second, from the
 * stored base stats through CaculateGunProperties. Unlike its parent, it keeps a settable Type,
 * and that value picks which formula branch applies.
 */
using UnityEngine;

[System.Serializable]
public class GunModel : TulletModel {
    /// <summary>
    /// The max ammo.,装弹数
    /// </summary>
    private int maxAmmo;

    /// <summary>
    /// The reload duration.装弹时间
    /// </summary>
    private float reloadDuration;

    /// <summary>
    ///爆炸范围
    /// </summary>
    private float aOE;

    /// <summary>
    /// The scope1.
    /// </summary>
    private string scope1;

    /// <summary>
    /// The scope2.
    /// </summary>
    private string scope2;

    /// <summary>
    /// The can trial.
    /// </summary>
    private bool trialAble;

    /// <summary>
    /// The max level reload spending time.
    /// </summary>
    private float maxLevelReloadDuration;

    /// <summary>
    /// The max level max ammo.
    /// </summary>
    private float maxLevelMaxAmmo;

    public int MaxAmmo {
        get {
            return maxAmmo;
        }

        set {
            maxAmmo = value;
        }
    }

    public float ReloadDuration {
        get {
            return reloadDuration;
        }

        set {
            reloadDuration = value;
        }
    }

    public float AOE {
        get {
            return aOE;
        }

        set {
            aOE = value;
        }
    }

    /// <summary>
    /// Returns the stored field instead of the parent's fixed Tullet, so the ammo and reload
    /// formulas, which give 0 for any type except SniperRifle, SecondaryGun and RPG, see the actual
    /// gun kind.
    /// </summary>
    public override ItemTypes Type {
        get {
            return type;
        }

        set {
            type = value;
        }
    }


    public string Scope1 {
        get {
            return scope1;
        }

        set {
            scope1 = value;
        }
    }

    public string Scope2 {
        get {
            return scope2;
        }

        set {
            scope2 = value;
        }
    }

    /// <summary>
    /// Example: a base of 2 s at level 4 gives 2 × (1 − 0.2) = 1.6 s, or 2 × (1 − 0.1) = 1.8 s for
    /// an RPG.
    /// </summary>
    public float CurrentReloadDuration {
        get {
			return CaculateGunProperties.CaculateReloadDuration(CurrentLevel, ReloadDuration, Type);
        }
    }

    /// <summary>
    /// Example: MaxAmmo 5 at level 3 gives 5 + 3 = 8 for a SniperRifle and 5 + 6 = 11 for a
    /// SecondaryGun, while an RPG stays at 5.
    /// </summary>
    public int CurrentMaxAmmo {
        get {
			return CaculateGunProperties.CaculateMaxAmmo(CurrentLevel, MaxAmmo, Type);
        }
    }

    public float NextLevelReloadDuration {
        get {
            if (CurrentLevel < MaxLevel) {
				return CaculateGunProperties.CaculateReloadDuration(CurrentLevel + 1, ReloadDuration, Type);
            }

            return 0f;
        }
    }

    public float NextLevelMaxAmmo {
        get {
            if (CurrentLevel < MaxLevel) {
				return CaculateGunProperties.CaculateMaxAmmo(CurrentLevel + 1, MaxAmmo, Type);
            }

            return 0f;
        }
    }

    /// <summary>
    /// Computed on first read and cached, but a result of 0 is not kept, so it is recomputed on
    /// each read.
    /// </summary>
    public float MaxLevelReloadDuration {
        get {
            if (maxLevelReloadDuration == 0) {
				maxLevelReloadDuration = CaculateGunProperties.CaculateReloadDuration(MaxLevel, ReloadDuration, Type);
            }
            return maxLevelReloadDuration;
        }
    }

    public float MaxLevelMaxAmmo {
        get {
            if (maxLevelMaxAmmo == 0) {
				maxLevelMaxAmmo = CaculateGunProperties.CaculateMaxAmmo(MaxLevel, MaxAmmo, Type);
            }

            return maxLevelMaxAmmo;
        }
    }

    public override void Init() {

        base.Init();

    }

    public bool TrialAble {
        get {
            return trialAble;

        }
    }

    public string TrialAbleColumn {
        set {
            // Parses table text; any text that is not a true or false value leaves TrialAble
            // false.
            bool.TryParse(value, out trialAble);
        }
    }

    public float DPS {
        get {

			// Damage of one full magazine divided by the time to empty it and reload. Example:
			// damage 10, 30 rounds, 600 shots per minute and a 2 s reload give 300 / (2 + 3) = 60.
			return CurrentDamage * CurrentMaxAmmo / (CurrentReloadDuration + CurrentMaxAmmo * 60f / FrequencyPerMin);
        }
    }

    public float DPSLv0 {
        get {
			// Same formula on the unleveled base values, and it reads the raw frequency field
			// rather than the leveled FrequencyPerMin.
			return Damage * MaxAmmo / (ReloadDuration + MaxAmmo * 60 / frequencyPerMin);
        }
    }
}
