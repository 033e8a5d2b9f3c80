using System;
using UnityEngine;
using PlatformerPro;

// One per equip item, under its ActivationGroup: level table, level and exp paid from the character's "Exp" items.
public class CLevelManager : MonoBehaviour {
    public string _itemId;
    public ItemManager _itemManager;
    public int[] _needExp;        // exp to go from level i+1 to i+2; max level = _needExp.Length + 1
    public float[] _levelValues;  // the item's value at each level
    public int _level = 1;
    public int _exp;

    public event Action OnAddExp;

    public string ItemId { get { return _itemId; } }
    public int Level { get { return _level; } }
    public float LevelValue { get { return _levelValues[_level - 1]; } }
    public int Exp { get { return _exp; } }
    public int NextExp { get { return _level <= _needExp.Length ? _needExp[_level - 1] : 0; } }

    void Awake() {
        if (_itemManager == null) _itemManager = GetComponentInParent<ItemManager>();
    }

    public bool haveEnoughExpToLevelUp() {
        return NextExp > 0 && _itemManager.ItemCount("Exp") >= NextExp - _exp;
    }

    // 1 = levelled up, 0 = exp added, -1 = nothing done (max level or no exp held).
    public int AddExp(int n) {
        int spend = Math.Min(n, Math.Min(_itemManager.ItemCount("Exp"), NextExp - _exp));
        if (spend <= 0) return -1;
        return Spend(spend) ? 1 : 0;
    }

    public bool LevelUp() {
        return haveEnoughExpToLevelUp() && Spend(NextExp - _exp);
    }

    bool Spend(int n) {
        _exp += n;
        bool up = _exp >= NextExp;
        if (up) {
            _exp = 0;
            _level++;
        }
        _itemManager.ConsumeItem("Exp", n);
        if (OnAddExp != null) OnAddExp();
        return up;
    }
}
