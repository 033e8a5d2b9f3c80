/*
 * Mirrors this object's active state onto a target object: enabling this object shows the target,
 * and disabling it hides the target.
 */
using UnityEngine;

public class CSyncObject : MonoBehaviour
{
    public GameObject _targetObject;

    void OnEnable()
    {
        _targetObject.SetActive(true);
    }

    void OnDisable()
    {
        if (_targetObject != null)
        {
            _targetObject.SetActive(false);
        }
    }
}
