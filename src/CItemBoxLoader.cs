using UnityEngine;

// The area's item boxes; a box that is taken (destroyed or deactivated) no longer counts.
public class CItemBoxLoader : MonoBehaviour {
    public static CItemBoxLoader instance;
    public GameObject[] _boxes;

    public int RemainBoxCount {
        get {
            int count = 0;
            foreach (var box in _boxes) if (box != null && box.activeSelf) count++;
            return count;
        }
    }

    void Awake() {
        instance = this;
    }
}
