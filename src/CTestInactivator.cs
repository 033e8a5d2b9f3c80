/*
 * On Start, deactivates every assigned target object and skips empty entries in the array.
 */
using UnityEngine;

public class CTestInactivator : MonoBehaviour
{
    public GameObject[] targets;

    void Start()
    {
        foreach (GameObject target in targets)
        {
            if (target != null)
            {
                target.SetActive(false);
            }
        }

    }
}
