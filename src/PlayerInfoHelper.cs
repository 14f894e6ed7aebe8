/// <summary>
/// Builds player ships from the tables.
/// </summary>
public class PlayerInfoHelper
{
    /// <summary>
    /// An unlocked main ship of the given plane type in inventory slot idx, with its weapon, ability
    /// and bomb at the given upgrade levels (level 1 = the plane's base parts).
    /// </summary>
    public static MainShipInfo CreateMainShip(int idx, MAIN_PLANE_TYPE planeType, int weaponLevel, int abilityLevel, int bombLevel)
    {
        QDataPlaneAbility plane = QGameDataMgr.Get.FindPlaneAbilityData(planeType);

        MainShipInfo ship = new MainShipInfo();
        ship.Idx = idx;
        ship.Id = plane.PlaneID;
        ship.IsLocked = false;
        ship.Weapon = new WeaponInfo() { Id = QGameDataMgr.Get.FindUpgradeWeaponData(planeType, weaponLevel).PartsID };
        ship.Ability = new AbilityInfo() { Id = QGameDataMgr.Get.FindUpgradeAbilityData(planeType, abilityLevel).PartsID };
        ship.Bomb = new BombInfo() { Id = QGameDataMgr.Get.FindUpgradeBombData(plane.PlaneID, bombLevel).PartsID };
        return ship;
    }
}
