using UnityEngine;

namespace PlatformerPro {
    // A ring's attack; its object carries the ring's ActivatedCondition. mpChargeTime: seconds per Mp charge while the ring is active.
    public class RingAttack : MonoBehaviour {
        public float mpChargeTime;
    }
}
