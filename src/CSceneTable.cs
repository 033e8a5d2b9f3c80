public enum CSceneType
{
    Area_Tutorial,
    Area1_Ruins,
    Area2_Prison,
    Area3_Tomb,
    Area4_Lava,
    Area5_Garden,
    Area6_Engine,
    Area7_DevilTemple,
    Main
}

public static class CSceneTable
{
    // Each scene is named after its type, e.g. "Area2_Prison"; the title scene is "Main".
    public static string GetSceneName(CSceneType type)
    {
        return type.ToString();
    }
}
