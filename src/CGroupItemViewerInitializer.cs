/*
 * Waits one frame after startup, then calls Init on each assigned group item viewer in array
 * order.
 */
using UnityEngine;
using System.Collections;

public class CGroupItemViewerInitializer : MonoBehaviour
{
    public PlatformerPro.UIActionBarButton_GroupItemViewer[] _groupItemViewers;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        // Unity resumes this coroutine next frame, so other objects' Start methods run before any
        // viewer's Init.
        yield return true;
        for (int i = 0; i < _groupItemViewers.Length; ++i)
        {
            _groupItemViewers[i].Init();
        }
    }
}
