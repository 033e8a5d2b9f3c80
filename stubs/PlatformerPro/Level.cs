// Replacement for the PlatformerPro plug-in's level services: respawn, game time, audio volumes, music, hazards, platforms, events.
using UnityEngine;
using UnityEngine.Events;

namespace PlatformerPro
{
    public class LevelManager : MonoBehaviour
    {
        public static LevelManager Instance { get; protected set; }
        void Awake() { Instance = this; }

        public virtual void RespawnCharacter(Character character, RespawnPoint point)
        {
            character.transform.position = point.transform.position;
            Debug.Log(character.name + " respawns at " + point.name);
        }
    }

    public class RespawnPoint : MonoBehaviour
    {
        public bool isFog;
    }

    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Instance { get; protected set; }
        public bool Paused { get; protected set; }
        public static float FrameTime => Instance != null && Instance.Paused ? 0f : Time.deltaTime;
        void Awake() { Instance = this; }
        public void Pause(bool pauseAnimations, bool pauseAudio) { Paused = true; }
        public void UnPause(bool unpauseAudio) { Paused = false; }
    }

    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance { get; protected set; }
        // Kept in the player prefs, so the volumes last between runs.
        public float MusicVolume { get { return PlayerPrefs.GetFloat("MusicVolume", 1f); } set { PlayerPrefs.SetFloat("MusicVolume", value); } }
        public float SfxVolume { get { return PlayerPrefs.GetFloat("SfxVolume", 1f); } set { PlayerPrefs.SetFloat("SfxVolume", value); } }
        public float MusicVolumeInGame { get; set; } = 1f;
        void Awake() { Instance = this; }
    }

    public class MusicPlayer : MonoBehaviour
    {
        public static MusicPlayer instance;
        public AudioClip areaMusic;
        public string Playing { get; protected set; }
        void Awake() { instance = this; }

        public void PlayAreaMusic()
        {
            AudioManager a = AudioManager.Instance;
            float volume = a != null ? a.MusicVolume * a.MusicVolumeInGame : 1f;
            Playing = areaMusic != null ? areaMusic.name : "none";
            Debug.Log("Music plays " + Playing + " at volume " + volume);
        }
    }

    public class Hazard : MonoBehaviour
    {
        public bool damageCharacters = true;
        public int damageAmount = 1;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (!damageCharacters) return;
            CharacterHealth h = other.GetComponentInParent<CharacterHealth>();
            if (h != null) h.Damage(damageAmount);
        }
    }

    public class Platform : MonoBehaviour
    {
        public bool IsActivated { get; protected set; }
        public virtual void Activate(Character character) { IsActivated = true; Debug.Log(name + " activated"); }
        public virtual void Deactivate(Character character) { IsActivated = false; Debug.Log(name + " deactivated"); }
    }

    public class CameraZone : MonoBehaviour { }

    public class EventActivator : MonoBehaviour
    {
        public UnityEvent onActivate = new UnityEvent();
        public void ActivateTrigger() { onActivate.Invoke(); }
    }
}
