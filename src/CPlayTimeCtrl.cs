/*
 * Each time it is enabled, writes the play time as hours, minutes and seconds, folding whole days
 * into the hour count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CPlayTimeCtrl : MonoBehaviour
{
    public Text _playTimeText;

    void OnEnable()
    {
        if (CPlayTimeManager.instance)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(CPlayTimeManager.instance.PlayTime);
            _playTimeText.text = string.Format("{0:D2} H  {1:D2} M  {2:D2} S", (timeSpan.Days * 24) + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }
}
