/*
 * Fades the object in from zero alpha over 1.5 seconds, even while time scale is zero.
 */
using UnityEngine;

public class CBossLockFader : MonoBehaviour
{
    void Start()
    {
        iTween.FadeFrom(gameObject, iTween.Hash("alpha", 0.0f, "easeType", "easeInQuad", "ignoretimescale", true, "time", 1.5f));
    }

}
