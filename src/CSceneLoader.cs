/*
 * Loads scenes by name, one at a time: a request made while another is still waiting for its fade
 * is dropped. Normally a new Fader object, using _fadeDamp, runs the load when its fade-out ends;
 * noFade runs it at once. LoadMainScene loads the Main scene with no callback, arrival sign or
 * character.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using PlatformerPro;

public class CSceneLoader : MonoBehaviour
{
    public static CSceneLoader instance;
    public float _fadeDamp = 3f;

    bool _loading;

    void Awake()
    {
        instance = this;
    }

    public void LoadMainScene()
    {
        LoadScene(CSceneTable.GetSceneName(CSceneType.Main), null, null, null, false);
    }

    // Fades out, loads the scene, moves the character to the arrival sign (an object of that name), runs onLoaded, fades in.
    public void LoadScene(string sceneName, Action onLoaded, string arriveSignName, Character ch, bool noFade)
    {
        if (_loading)
            return;
        _loading = true;
        CFader.FadeEvent load = () =>
        {
            // Cleared before loading so that onLoaded can start another load.
            _loading = false;
            SceneManager.LoadScene(sceneName);
            GameObject sign = string.IsNullOrEmpty(arriveSignName) ? null : GameObject.Find(arriveSignName);
            // The character moves only when a sign is found and a character was given.
            if (sign != null && ch != null)
                ch.transform.position = sign.transform.position;
            if (onLoaded != null)
                onLoaded();
        };
        if (noFade)
        {
            load();
            return;
        }
        CFader fader = new GameObject("Fader").AddComponent<CFader>();
        fader.fadeColor = Color.black;
        fader.fadeDamp = _fadeDamp;
        fader.endOfFadeOut += load;
        fader.start = true;
    }
}
