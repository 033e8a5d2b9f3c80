using UnityEngine;

// Marks whether the area the character is in is fogged; a revive respawn point takes it over.
public class CFogCtrl : MonoBehaviour
{
    public bool _isFog;
}
