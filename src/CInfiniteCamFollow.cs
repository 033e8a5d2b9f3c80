using UnityEngine;

// Endless background: keeps itself on the camera's x/y (plus a scroll offset).
public class CInfiniteCamFollow : MonoBehaviour {
    public Transform _target;
    protected Vector2 _offset;

    void LateUpdate() {
        if (_target == null && Camera.main) _target = Camera.main.transform;
        if (_target) transform.position = new Vector3(_target.position.x + _offset.x, _target.position.y + _offset.y, transform.position.z);
    }
}
