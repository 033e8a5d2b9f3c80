/*
 * Freezes a Rigidbody2D while enabled and restores its original body type when disabled.
 */
using UnityEngine;

public class CRigidbodyStopper : MonoBehaviour
{
    public Rigidbody2D _rigibody2d;

    protected RigidbodyType2D _defaultType;

    private void Awake()
    {
        // Captured once in Awake, before any OnEnable has made the body kinematic.
        _defaultType = _rigibody2d.bodyType;
    }

    private void OnEnable()
    {
        _rigibody2d.bodyType = RigidbodyType2D.Kinematic;
        _rigibody2d.velocity = Vector3.zero;
    }

    private void OnDisable()
    {
        _rigibody2d.bodyType = _defaultType;
    }
}
