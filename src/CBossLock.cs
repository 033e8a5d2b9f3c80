/*
 * Counts how many CBossLock components are currently enabled, across all instances.
 */
using UnityEngine;

public class CBossLock : MonoBehaviour
{

    public static int EnableCount = 0;

    void OnEnable()
    {
        EnableCount++;
    }

    void OnDisable()
    {
        EnableCount--;
    }
}
