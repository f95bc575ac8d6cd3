/*
 * Static stat templates: one player entry and enemy entries keyed by UnitType. These instances are
 * shared, so Clone them before changing any values.
 */
using System.Collections.Generic;

public static class UnitDataLibrary
{
    public static UnitData PlayerData = new UnitData("Player", UnitType.Player, 10, 1, 1f);


    public static Dictionary<UnitType, UnitData> EnemyData = new Dictionary<UnitType, UnitData>()
    {
        [UnitType.Ant] = new UnitData("Ant", UnitType.Ant, 10, 1, 2f)
    };
}
