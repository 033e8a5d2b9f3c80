/*
 * Instance creates the manager on first use. AddComponent runs Awake at once, which sets _instance
 * and adds an AudioSource when none is assigned.
 */
using UnityEngine;

// Plays UI sound effects through one AudioSource.
public class COneSourceSfxManager : MonoBehaviour {
    static COneSourceSfxManager _instance;
    public AudioSource _audioSource;

    public static COneSourceSfxManager Instance {
        get {
            if (_instance == null) new GameObject("COneSourceSfxManager").AddComponent<COneSourceSfxManager>();
            return _instance;
        }
    }

    void Awake() {
        _instance = this;
        if (_audioSource == null) _audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySfx(AudioClip clip) {
        // PlayOneShot lets clips overlap on the one source. A null clip is ignored.
        if (clip != null) _audioSource.PlayOneShot(clip);
    }
}
