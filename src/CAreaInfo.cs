/*
 * Registers the area's shared instance and caps the frame rate on Awake, then on Start initializes
 * object activation and starts area music at half volume.
 */
using UnityEngine;


public class CAreaInfo : MonoBehaviour
{
    public static CAreaInfo instance;

    public CSceneType sceneType;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        Application.targetFrameRate = CSystemConstant.MAX_FRAME_RATE;
    }

    // Use this for initialization
    void Start()
    {
        CObjectActiveManager.instance.Init();

        PlatformerPro.AudioManager.Instance.MusicVolumeInGame = 0.5f;
        PlatformerPro.MusicPlayer.instance.PlayAreaMusic();
    }
}
