// A small working replacement for the iTween library: each MoveTo or ScaleTo adds a tween to the
// object that, every frame, moves localPosition.y or localScale from where it was toward the
// target over "time" seconds along the easing curve, and ends exactly on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutQuint,
        easeOutBounce
    }

    Vector3 from, to;
    bool scale;
    EaseType easeType;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    // Moves along y only; x and z stay.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.localPosition;
        to.y = Convert.ToSingle(args["y"]);
        Add(target, args, target.transform.localPosition, to, false);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Add(target, args, target.transform.localScale, (Vector3)args["scale"], true);
    }

    static void Add(GameObject target, Hashtable args, Vector3 from, Vector3 to, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = from;
        tween.to = to;
        tween.scale = scale;
        tween.easeType = (EaseType)args["easetype"];
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 value = to;
        if (elapsed < time)
        {
            float e = Ease(easeType, elapsed / time);
            value = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        }
        else
        {
            Destroy(this);
        }
        if (scale)
            transform.localScale = value;
        else
            transform.localPosition = value;
    }

    static float Ease(EaseType type, float t)
    {
        if (type == EaseType.easeInOutQuint)
            return t < .5f ? 16f * t * t * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 5) / 2f;
        // easeOutBounce: a fall, then three ever smaller bounces.
        if (t < 1f / 2.75f)
            return 7.5625f * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + .75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + .9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + .984375f;
    }
}
