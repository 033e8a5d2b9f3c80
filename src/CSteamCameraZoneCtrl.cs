/*
 * Holds a camera zone and a 2D position. When the component is reset, the zone is filled in from
 * this object.
 */
using UnityEngine;
using PlatformerPro;

public class CSteamCameraZoneCtrl : MonoBehaviour
{
    public CameraZone _zone;
    public Vector2 _position;

    private void Reset()
    {
        _zone = GetComponent<CameraZone>();
    }
}
