using UnityEngine;

// Endless background that follows the camera and also scrolls by itself at _moveSpeed per second.
public class CInfiniteCamFollowAndAutoMove : CInfiniteCamFollow {
    public Vector2 _moveSpeed;

    void Update() {
        _offset += _moveSpeed * Time.deltaTime;
    }
}
