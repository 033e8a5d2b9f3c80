/*
 * OnEquipItem turns off both the hazard damage and the blocking collider of the wall;
 * OnUnequipItem turns both back on.
 */
using UnityEngine;
using PlatformerPro;

public class CElectricWall : CItemDrivenObject
{
    public Hazard _hazard;
    public Collider2D _wallCollider;

    void Reset()
    {
        _hazard = GetComponent<Hazard>();
    }

    protected override void OnEquipItem()
    {
        _hazard.damageCharacters = false;
        _wallCollider.enabled = false;
    }

    protected override void OnUnequipItem()
    {
        _hazard.damageCharacters = true;
        _wallCollider.enabled = true;
    }
}
