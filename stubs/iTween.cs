// Small working replacement for the iTween tweening library, written from the calls that src/ makes.
// A tween is an iTween behaviour on the tweened object: after its delay it moves its values from where
// they are to the target over its time by its ease, in scaled or real time, then sends "oncomplete"
// and goes, or turns back for a ping-pong loop.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Tweens keep the shape of iTween's hash calls, but the surface is narrower. LoopType lacks
/// iTween's loop value, and EaseType has only nine of its curves. Every callback goes by
/// SendMessage to the tweened object itself, whatever target the caller might name.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutExpo, easeInElastic, easeOutElastic }
    public enum LoopType { none, pingPong }

    string kind, tweenName;
    Hashtable args;
    float time, delay, elapsed;
    bool realTime, running, local, pingPong, back;
    EaseType ease;
    Vector3 from, to;
    float[] alphas;

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        // An odd argument count silently drops the last, unpaired item here, whereas iTween's Hash
        // logs an error and returns null.
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "scale", Hash("scale", scale, "time", time)); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shake", Hash("amount", amount, "time", time)); }
    public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "fade", Hash("alpha", alpha, "time", time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        Launch(target, "audio", Hash("volume", volume, "pitch", pitch, "time", time));
    }

    public static void StopByName(string name)
    {
        foreach (iTween tween in FindObjectsOfType(typeof(iTween)))
            if (tween.tweenName == name) tween.Stop();
    }

    void Stop()
    {
        enabled = false;
        Destroy(this);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.tweenName = args["name"] as string;
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.realTime = args["ignoretimescale"] is true;
        tween.local = args["islocal"] is true;
        tween.pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
        tween.ease = args["easetype"] is EaseType e ? e : kind == "punch" || kind == "shake" ? EaseType.linear : EaseType.easeOutExpo;
    }

    // Where the tween starts is read when its delay is over; a new tween of the same kind on the
    // object stops the one that runs.
    void Begin()
    {
        foreach (var other in GetComponents<iTween>())
            if (other != this && other.running && other.kind == kind && kind != "value") other.Stop();
        running = true;
        switch (kind)
        {
            case "move":
                from = to = local ? transform.localPosition : transform.position;
                if (args["position"] is Vector3 p) to = p;
                to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
                break;
            case "scale":
                from = transform.localScale;
                to = (Vector3)args["scale"];
                break;
            case "value":
                from = new Vector3(Number(args, "from", 0), 0, 0);
                to = new Vector3(Number(args, "to", 0), 0, 0);
                break;
            case "punch":
                from = transform.localScale;
                to = (Vector3)args["amount"];
                break;
            case "shake":
                from = transform.position;
                to = (Vector3)args["amount"];
                break;
            case "fade":
                alphas = gameObject.GetComponentsInChildren<Renderer>().Select(r => r.material.color.a).ToArray();
                to = new Vector3(Number(args, "alpha", 0), 0, 0);
                break;
            case "audio":
                from = new Vector3(audio.volume, audio.pitch, 0);
                to = new Vector3(Number(args, "volume", audio.volume), Number(args, "pitch", audio.pitch), 0);
                break;
        }
    }

    void Update()
    {
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!running)
        {
            delay -= dt;
            if (delay > 0) return;
            Begin();
        }
        elapsed += dt;
        float done = time > 0 ? Math.Min(elapsed / time, 1) : 1;
        Apply(back ? 1 - done : done);
        if (done < 1) return;
        if (args["oncomplete"] is string message) SendMessage(message, SendMessageOptions.DontRequireReceiver);
        if (!pingPong)
        {
            Stop();
            return;
        }
        elapsed = 0;
        back = !back;
    }

    void Apply(float done)
    {
        float eased = Ease(ease, done);
        var value = Vector3.Lerp(from, to, eased);
        switch (kind)
        {
            case "move":
                if (local) transform.localPosition = value;
                else transform.position = value;
                break;
            case "scale":
                transform.localScale = value;
                break;
            case "value":
                if (args["onupdate"] is string update) SendMessage(update, value.x, SendMessageOptions.DontRequireReceiver);
                break;
            case "punch":
                // Swings round the start, dying away, and is back at it at the end.
                float swing = done <= 0 || done >= 1 ? 0 : (float)(Math.Pow(2, -10 * done) * Math.Sin(done * 2 * Math.PI / 0.3));
                transform.localScale = from + to * swing;
                break;
            case "shake":
                float left = done >= 1 ? 0 : 1 - done;
                transform.position = from + Vector3.Scale(to, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * left;
                break;
            case "fade":
                var renderers = gameObject.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renderers.Length && i < alphas.Length; i++)
                {
                    var c = renderers[i].material.color;
                    renderers[i].material.color = new Color(c.r, c.g, c.b, alphas[i] + (to.x - alphas[i]) * eased);
                }
                break;
            case "audio":
                audio.volume = value.x;
                audio.pitch = value.y;
                break;
        }
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f, period = 0.3f;
        switch (type)
        {
            case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
            case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInOutBack:
                t *= 2;
                if (t < 1) return t * t * ((s2 + 1) * t - s2) / 2;
                t -= 2;
                return (t * t * ((s2 + 1) * t + s2) + 2) / 2;
            case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInElastic:
                if (t <= 0 || t >= 1) return t;
                return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - period / 4) * 2 * Math.PI / period));
            case EaseType.easeOutElastic:
                if (t <= 0 || t >= 1) return t;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * 2 * Math.PI / period)) + 1;
            default: return t;
        }
    }
}
