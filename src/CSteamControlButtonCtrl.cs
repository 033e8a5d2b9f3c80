/*
 * Only stores a menu opener and a popup object, and defines no behavior of its own.
 */
using UnityEngine;

public class CSteamControlButtonCtrl : MonoBehaviour
{
    public CMenuOpener _menuOpener;
    public GameObject _steamControlPopup;
}
