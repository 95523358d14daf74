using UnityEngine;

public class CaculateGunProperties {
    /// <summary>
    /// 计算武器的伤害 
    /// dmg = dmg0 * (1 + 0.05 * LVL ）
    /// </summary>
    /// <returns>The dmg.</returns>
    /// <param name="gunLevel">LVL</param>
    /// <param name="baseDamage">Dmg0.</param>
    /// <param name="gunType">Gun type.</param>
    public static float CaculateDamage(int gunLevel, float baseDamage, ItemTypes gunType) {
        float result = 0f;

        // Types without a case, such as Item, fall through and get 0 damage. Example: base 100 at
        // level 4 gives 100 * 1.2 = 120.
        switch (gunType) {
            case ItemTypes.SecondaryGun:
            case ItemTypes.SniperRifle:
            case ItemTypes.RPG:
                result = baseDamage * (1f + 0.05f * gunLevel);
                break;

            case ItemTypes.Tullet:
                result = baseDamage * (1f + 0.05f * gunLevel);
                break;
        }

        return result;
    }

    /// <summary>
    /// 射击频率 F = F0 + 10 * LVL
    /// </summary>
    /// <returns>The tullet frequency per minute.</returns>
    /// <param name="gunLevel">Gun level.</param>
    /// <param name="baseFrequencyPerMin">Base frequency per minute.</param>
    public static float CaculateTulletFrequencyPerMin(int gunLevel, float baseFrequencyPerMin) {
        // Linear in level: base 600 per minute at level 5 gives 650.
        return baseFrequencyPerMin + gunLevel * 10;
    }

    /// <summary>
    /// 装弹数 Q = Q0+ （ 1能力*LVL ）
    /// </summary>
    /// <returns>The max ammo.</returns>
    /// <param name="gunLevel">Gun level.</param>
    /// <param name="baseMaxAmmo">Base max ammo.</param>
    /// <param name="gunType">Gun type.</param>
    public static int CaculateMaxAmmo(int gunLevel, int baseMaxAmmo, ItemTypes gunType) {
        int result = 0;

        // Only these three types get ammo; any other type returns 0. RPG ammo never grows with
        // level.
        switch (gunType) {
            case ItemTypes.SniperRifle:
                result = baseMaxAmmo + 1 * gunLevel;
                break;

            case ItemTypes.SecondaryGun:
                result = baseMaxAmmo + 2 * gunLevel;
                break;

            case ItemTypes.RPG:
                result = baseMaxAmmo;
                break;
        }


        return result;
    }

    /// <summary>
    /// 装弹速度  装弹时间 = 固定时间 * （100％ - 5％*LVL)，RPG 为 （100％ - 2.5％*LVL)
    /// </summary>
    /// <returns>The reload durartion.</returns>
    /// <param name="gunLevel">Gun level.</param>
    /// <param name="baseReloadDuration">Base reload duration.</param>
    /// <param name="gunType">Gun type.</param>
    public static float CaculateReloadDuration(int gunLevel, float baseReloadDuration, ItemTypes gunType) {
        float result = 0f;

        // Example: base 2 s at level 4 gives 1.6 s, or 1.8 s for an RPG. At level 20 (or 40 for an
        // RPG) the duration reaches 0 and then goes negative.
        switch (gunType) {

            case ItemTypes.SecondaryGun:
            case ItemTypes.SniperRifle:
                result = baseReloadDuration * (1f - 0.05f * gunLevel);
                break;

            case ItemTypes.RPG:
                result = baseReloadDuration * (1f - 0.025f * gunLevel);
                break;
        }

        return result;
    }

    /// <summary>
    ///  升级费用 100 * (1+ 0.1 * 升级参数）* （1+LVL)^2
    /// </summary>
    /// <returns>The upgrade proce.</returns>
    /// <param name="currentGunLevel">Current gun level.</param>
    /// <param name="upgradeParameter">Upgrade parameter.</param>
    public static int CaculateUpgradeProce(int currentGunLevel, float upgradeParameter) {
        // The parameter is divided by 10, matching the 0.1 factor. Example: parameter 5 at level 2
        // gives 100 * 1.5 * 9 = 1350.
        return Mathf.RoundToInt(100f * (1f + upgradeParameter / 10f) * Mathf.Pow(1 + currentGunLevel, 2));

    }
}
