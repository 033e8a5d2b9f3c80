using UnityEngine;

// Sets the area's starting object states when the area starts (CAreaInfo calls Init).
public class CObjectActiveManager : MonoBehaviour {
    public static CObjectActiveManager instance;
    public GameObject[] _activeObjects;
    public GameObject[] _inactiveObjects;

    void Awake() {
        instance = this;
    }

    public void Init() {
        foreach (var o in _activeObjects) if (o) o.SetActive(true);
        foreach (var o in _inactiveObjects) if (o) o.SetActive(false);
    }
}
