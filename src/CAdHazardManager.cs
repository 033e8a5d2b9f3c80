using UnityEngine;
using PlatformerPro;

// Shows a skippable ad each time _adInterval seconds of game time pass while ads are on.
public class CAdHazardManager : MonoBehaviour
{
    public static CAdHazardManager instance;

    public float _adInterval = 300f;

    protected float _timer;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (CDXDServerConnector.instance.UserAdOff)
            return;

        _timer += TimeManager.FrameTime;
        if (_timer < _adInterval)
            return;

        CAdAdapter adapter = CAdAdapterSelector.Instance.SelectAdType(CAdAdapterSelector.AdAdapterType.SKIPPABLE);
        if (adapter.isReady())
        {
            _timer = 0f;
            adapter.ShowAd();
        }
    }

    public void StopAllAds()
    {
        _timer = 0f;
        enabled = false;
    }
}
