/*
 * Awake publishes the last awakened selector in Instance. SelectAdType returns the rewarded
 * adapter for REWARD and the skippable one for any other type.
 */
using UnityEngine;

public class CAdAdapterSelector : MonoBehaviour
{
    public enum AdAdapterType { REWARD, SKIPPABLE }

    public static CAdAdapterSelector Instance;

    public CAdAdapter _rewardAdAdapter;
    public CAdAdapter _skippableAdAdapter;

    void Awake()
    {
        Instance = this;
    }

    public CAdAdapter SelectAdType(AdAdapterType type)
    {
        return type == AdAdapterType.REWARD ? _rewardAdAdapter : _skippableAdAdapter;
    }
}
