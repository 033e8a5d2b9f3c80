// Stand-in for the iTween plug-in: linear FadeFrom, MoveFrom and ValueTo run by a component on the target, frame by frame.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    Hashtable _args;
    int _kind;
    float _elapsed, _from, _to;
    Vector3 _fromPos, _toPos;
    Image _image;
    SpriteRenderer _sprite;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static iTween Launch(GameObject target, Hashtable args, int kind)
    {
        iTween t = target.AddComponent<iTween>();
        t._args = args;
        t._kind = kind;
        return t;
    }

    public static void FadeFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, 0);
        t._image = target.GetComponent<Image>();
        t._sprite = target.GetComponent<SpriteRenderer>();
        t._to = t._image != null ? t._image.color.a : t._sprite != null ? t._sprite.color.a : 1f;
        t._from = Num(args["alpha"], 0f);
        t.Apply(0f);
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, 1);
        t._toPos = target.transform.position;
        // Accepts the position only as a Vector3. iTween also accepts a Transform here, which
        // would make this cast throw.
        t._fromPos = (Vector3)args["position"];
        t.Apply(0f);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, 2);
        t._from = Num(args["from"], 0f);
        t._to = Num(args["to"], 0f);
    }

    static float Num(object o, float def) { return o == null ? def : Convert.ToSingle(o); }

    void Apply(float k)
    {
        float v = _from + (_to - _from) * k;
        if (_kind == 1) transform.position = Vector3.Lerp(_fromPos, _toPos, k);
        else if (_kind == 2) Send("onupdate", "onupdatetarget", v);
        else if (_image != null) { Color c = _image.color; c.a = v; _image.color = c; }
        else if (_sprite != null) { Color c = _sprite.color; c.a = v; _sprite.color = c; }
    }

    void Send(string key, string targetKey, object arg)
    {
        string method = _args[key] as string;
        if (method == null) return;
        GameObject go = _args[targetKey] as GameObject ?? gameObject;
        if (arg == null) go.SendMessage(method);
        else go.SendMessage(method, arg);
    }

    void Update()
    {
        _elapsed += true.Equals(_args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
        // Only time (default 1) and delay are read. Easetype, looptype and onstart are ignored, so
        // a tween here never eases or loops.
        float time = Num(_args["time"], 1f), run = _elapsed - Num(_args["delay"], 0f);
        if (run < 0f) return;
        float k = time > 0f ? Mathf.Clamp01(run / time) : 1f;
        Apply(k);
        if (k < 1f) return;
        Destroy(this);
        Send("oncomplete", "oncompletetarget", null);
    }
}
