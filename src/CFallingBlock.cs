/*
 * Drops a Rigidbody2D under gravity once anything hits it or enters its trigger.
 */
using UnityEngine;

public class CFallingBlock : MonoBehaviour
{

	protected Rigidbody2D _rigidbody2D;

	// Use this for initialization
	void Start ()
	{
        _rigidbody2D = GetComponent<Rigidbody2D>();

        if (_rigidbody2D == null)
        {
            Debug.LogError("A FallingPlatform that falls as a rigidbody must have rigidbody attached!");
		}
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
        Debug.Log("col");
        Fall();
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
        Debug.Log("tri");
        Fall();
	}

	/// <summary>
	/// Turning off kinematic hands the body to physics, and gravity scale 1 makes it fall at normal
	/// gravity. Calling it again changes nothing.
	/// </summary>
	public void Fall()
	{
        // Do the things that make the platform fall
        _rigidbody2D.isKinematic = false;
        _rigidbody2D.gravityScale = 1;
	}
}
