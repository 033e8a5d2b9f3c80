/*
 * Picks a random whole amount from min to max, both ends included.
 */
using UnityEngine;


[System.Serializable]
public class AdRewardMinMax
{
    public int min;
    public int max;

    public int GetAmount()
    {
        // The int overload of Random.Range excludes its upper bound, so max + 1 makes max
        // reachable.
        return Random.Range(min, max + 1);
    }
}
