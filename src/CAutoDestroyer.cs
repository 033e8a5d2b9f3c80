/*
 * Destroys the assigned target whenever this component is disabled, if set.
 */
using UnityEngine;

public class CAutoDestroyer : MonoBehaviour
{

	public GameObject _target;

	void OnDisable()
	{
		Debug.Log("disabled");

		if(_target != null)
			Destroy(_target);
	}
}
