// Replacement for the PlatformerPro plug-in's character: Character, CharacterLoader, animation states and the death and swim movements.
using UnityEngine;

namespace PlatformerPro
{
    public enum AnimationState { IDLE, REMOVE_FIRE }

    public class Character : MonoBehaviour
    {
        public Movement DeathMovement;
        public bool IsLoaded { get; protected set; }
        public AnimationState AnimationState { get; protected set; }
        protected float forcedTime;

        void Awake()
        {
            if (DeathMovement == null) DeathMovement = GetComponentInChildren<DamageMovement_AnimationWithBobble>();
        }

        void Start() { IsLoaded = true; }

        void Update()
        {
            if (forcedTime > 0f && (forcedTime -= TimeManager.FrameTime) <= 0f) AnimationState = AnimationState.IDLE;
        }

        public void ForceAnimation(AnimationState state, float time)
        {
            AnimationState = state;
            forcedTime = time;
            Debug.Log(name + " plays " + state + " for " + time + "s");
        }
    }

    public class CharacterLoader : MonoBehaviour
    {
        protected static CharacterLoader instance;
        public Character character;

        void Awake()
        {
            instance = this;
            if (character == null) character = GetComponentInChildren<Character>();
        }

        public static CharacterLoader GetCharacterLoader() => instance != null ? instance : (instance = FindObjectOfType<CharacterLoader>());
    }

    public class Movement : MonoBehaviour
    {
        public Character Character => GetComponentInParent<Character>();
    }

    // On the character's death it bobs up, then falls until StopFall is set or the character lives again.
    public class DamageMovement_AnimationWithBobble : Movement
    {
        public float bobbleSpeed = 8f;
        public float gravity = -30f;
        public bool StopFall;
        protected float speed;
        protected CharacterHealth health;

        void Start()
        {
            health = GetComponentInParent<CharacterHealth>();
            if (health != null) health.Died += (s, e) => { StopFall = false; speed = bobbleSpeed; };
        }

        void Update()
        {
            if (StopFall || health == null || !health.IsDead) return;
            speed += gravity * Time.deltaTime;
            Transform t = Character.transform;
            t.position = t.position + new Vector3(0f, speed * Time.deltaTime, 0f);
        }
    }

    public class SpecialMovement_Swim : Movement
    {
        public virtual void StartSwim()
        {
            Debug.Log(Character.name + " swims");
        }
    }
}
