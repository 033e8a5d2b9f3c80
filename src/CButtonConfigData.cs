using System;
using System.Collections.Generic;

// The saved layout of one on-screen button (XML in the settings; JSON when shared).
[Serializable]
public class CButtonConfigData
{
    public float customSpacing_X;
    public float customSpacing_Y;
    public float buttonSize = 1f;
}

[Serializable]
public class CButtonsJson
{
    public List<string> idList = new List<string>();
    public List<CButtonConfigData> configList = new List<CButtonConfigData>();
}
