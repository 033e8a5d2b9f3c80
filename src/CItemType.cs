// The item ids: equipment (weapons, sub-weapons, skills, rings) and bag items.
public static class CItemType
{
    public static readonly string[] EquipItems = {
        "HunterSword", "SteelAxe", "BraveWhip", "MagicSword",
        "CrossBow", "MagicBow", "Boom", "Cannon", "SkillDash",
        "StoneRing", "IceRing", "FlameRing", "ThunderRing"
    };

    public static readonly string[] BagItems = {
        "RoninNote", "MoonCrystal", "AirMirror", "AquaMirror", "EarthMirror", "FireMirror"
    };
}
