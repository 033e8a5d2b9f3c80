/*
 * Keeps a 2D collider off and its body kinematic from Awake until ActivateCollider enables
 * collision and dynamic physics.
 */
using UnityEngine;

public class CColliderActivator : MonoBehaviour
{
	public Collider2D _collider;
	public Rigidbody2D _rigidbody2d;

	void Reset()
	{
		_collider = GetComponent<Collider2D>();
		_rigidbody2d = GetComponent<Rigidbody2D>();
	}

	void Awake()
	{
		_collider.enabled = false;
		_rigidbody2d.bodyType = RigidbodyType2D.Kinematic;
	}

	public void ActivateCollider()
	{
		_collider.enabled = true;
		_rigidbody2d.bodyType = RigidbodyType2D.Dynamic;
	}
}
