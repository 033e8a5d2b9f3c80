/*
 * A fire hazard that stops hurting while the item is equipped, after which the character can put
 * it out by touch. Trigger enter and stay both call FireExtinguishing. That forces the REMOVE_FIRE
 * animation on the loaded character and destroys the fire 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;
using PlatformerPro;

public class CFloorFire : CItemDrivenObject
{
    public Collider2D _collider2D;
    public Hazard _hazard;

    /// <summary>
    /// Set once and never reset, since the object is destroyed soon after.
    /// </summary>
    protected bool _isExtinguishing = false;


    void Reset()
    {
        _collider2D = GetComponent<Collider2D>();
        _hazard = GetComponent<Hazard>();
    }

    protected override void OnEquipItem()
    {
        _hazard.damageCharacters = false;
    }

    protected override void OnUnequipItem()
    {
        _hazard.damageCharacters = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        FireExtinguishing(other);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        FireExtinguishing(other);
    }

    void FireExtinguishing( Collider2D other )
    {
        // Damage off means the item is equipped, and only the character's touch removes the fire.
        // _isExtinguishing stops repeated trigger events from starting the removal again.
        if ( !_hazard.damageCharacters && !_isExtinguishing && other.GetComponentInParent<Character>() != null )
        {
            _isExtinguishing = true;
            PlatformerPro.CharacterLoader.GetCharacterLoader().character.ForceAnimation(PlatformerPro.AnimationState.REMOVE_FIRE, 0.3f);
            StartCoroutine(TimeDestroy());
        }
    }

    IEnumerator TimeDestroy()
    {
        // This is shorter than the 0.3 second animation, so the fire disappears before the
        // animation ends.
        yield return new WaitForSeconds(0.2f);

        Destroy(gameObject);
    }
}
