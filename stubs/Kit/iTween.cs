// Stand-in for the iTween tweening library (global namespace): each tween is an iTween component
// added to the target that moves, scales, rotates or fades it over frames in Update, then sets the
// exact end value, sends oncomplete and destroys itself. Keys are case-insensitive.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuad, easeInOutQuad,
        easeInCubic,
        easeOutQuart,
        easeOutExpo, easeInOutExpo,
        linear,
        easeOutBounce,
        easeInBack, easeOutBack
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade", "to"); }

    private string m_Type, m_Method;
    private Hashtable m_Args;
    private float m_Time, m_Delay, m_Elapsed;
    private EaseType m_Ease;
    private bool m_Unscaled, m_Started, m_Done;
    private Vector3 m_From, m_To;
    private Vector3[] m_Path;
    private List<Action<float>> m_Faders;

    private static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        iTween t = target.AddComponent<iTween>();
        t.m_Type = type;
        t.m_Method = method;
        t.m_Args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        t.m_Time = t.Float("time", 1f);
        t.m_Delay = t.Float("delay", 0f);
        t.m_Unscaled = t.m_Args["ignoretimescale"] is bool b && b;
        // Only an EaseType value is read here, and anything else gives the default; iTween also
        // accepts the ease type as a string and parses it.
        t.m_Ease = t.m_Args["easetype"] is EaseType e ? e : EaseType.easeOutExpo; // iTween's default
    }

    private float Float(string key, float def)
    {
        object v = m_Args[key];
        return v == null ? def : Convert.ToSingle(v);
    }

    // Replaces the x/y/z keys that are given.
    private Vector3 Axes(Vector3 v)
    {
        return new Vector3(Float("x", v.x), Float("y", v.y), Float("z", v.z));
    }

    private void Update()
    {
        if (m_Done) return;
        float dt = m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (m_Delay > 0f) { m_Delay -= dt; return; }
        if (!m_Started) Begin(); else m_Elapsed += dt;
        float t = m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
        if (t < 1f) Apply(Ease(m_Ease, t));
        else Finish(true);
    }

    private void Begin()
    {
        m_Started = true;
        // As iTween does: a newer tween of the same kind replaces a running one.
        foreach (iTween other in GetComponents<iTween>())
            if (other != this && other.m_Started && !other.m_Done && other.m_Type == m_Type && other.m_Method == m_Method)
                other.Finish(false);

        if (m_Type == "move")
        {
            // MoveTo in this stub reads only the path key; iTween's MoveTo also takes a position
            // or x, y and z values.
            if (m_Method == "to")
            {
                // Along a path that starts where the target is.
                m_Path = (Vector3[])m_Args["path"];
            }
            else if (m_Method == "by")
            {
                // Relative move in world space (iTween moves along the object's own axes; the
                // game's targets are not rotated).
                m_From = transform.position;
                m_To = m_From + Axes(Vector3.zero);
            }
            else
            {
                m_To = transform.position;
                m_From = (Vector3)m_Args["position"];
                transform.position = m_From;
            }
        }
        else if (m_Type == "scale")
        {
            m_From = transform.localScale;
            m_To = m_Args["scale"] is Vector3 s ? s : Axes(m_From);
        }
        else if (m_Type == "rotate")
        {
            // Amounts are full turns: 1 = 360 degrees.
            m_From = transform.localEulerAngles;
            m_To = m_From + Axes(Vector3.zero) * 360f;
        }
        else
        {
            float to = Float("alpha", 0f);
            m_Faders = new List<Action<float>>();
            foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
            {
                SpriteRenderer sr = r; float a0 = sr.color.a;
                m_Faders.Add(t => sr.color = WithAlpha(sr.color, a0 + (to - a0) * t));
            }
            foreach (TextMesh r in GetComponentsInChildren<TextMesh>(true))
            {
                TextMesh tm = r; float a0 = tm.color.a;
                m_Faders.Add(t => tm.color = WithAlpha(tm.color, a0 + (to - a0) * t));
            }
        }
    }

    private static Color WithAlpha(Color c, float a) { return new Color(c.r, c.g, c.b, a); }

    // t is the eased progress: 0 = start, 1 = end.
    private void Apply(float t)
    {
        if (m_Type == "fade") { foreach (Action<float> f in m_Faders) f(t); return; }
        Vector3 v;
        if (m_Path != null)
        {
            // Piecewise along the path, each segment an equal share of the progress.
            float u = Mathf.Clamp01(t) * (m_Path.Length - 1);
            int i = Mathf.Min((int)u, m_Path.Length - 2);
            v = m_Path[i] + (m_Path[i + 1] - m_Path[i]) * (u - i);
        }
        else v = m_From + (m_To - m_From) * t;

        if (m_Type == "move") transform.position = v;
        else if (m_Type == "scale") transform.localScale = v;
        else transform.localEulerAngles = v;
    }

    private void Finish(bool complete)
    {
        if (m_Done) return;
        m_Done = true;
        if (complete)
        {
            Apply(1f);
        }
        Destroy(this);
        // The oncomplete message goes only to an object given as oncompletetarget in this stub;
        // iTween sends it to the tweened object itself when that key is missing.
        string name = m_Args["oncomplete"] as string;
        if (!complete || string.IsNullOrEmpty(name)) return;
        GameObject target = m_Args["oncompletetarget"] as GameObject;
        if (target != null) target.SendMessage(name, null, SendMessageOptions.DontRequireReceiver);
    }

    // The standard easing curves on a 0..1 progress.
    private static float Ease(EaseType e, float t)
    {
        const float s = 1.70158f;
        switch (e)
        {
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
            case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutExpo: return t < 0.5f ? 0.5f * Mathf.Pow(2f, 10f * (2f * t - 1f)) : 0.5f * (2f - Mathf.Pow(2f, -10f * (2f * t - 1f)));
            case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }
}
