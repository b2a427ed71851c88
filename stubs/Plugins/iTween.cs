// Stand-in for the iTween plug-in: MoveTo moves an object to "position" over "time" seconds,
// local or world, along a spring easing of its own that overshoots and settles on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { spring }

    Vector3 from, to;
    bool islocal;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.to = (Vector3)args["position"];
        tween.islocal = args["islocal"] is true;
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Start()
    {
        from = islocal ? transform.localPosition : transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = Math.Min(elapsed / time, 1f);
        float spring = p >= 1f ? 1f : 1f - MathF.Cos(p * 3.5f * MathF.PI) * MathF.Pow(1f - p, 3f);
        var at = from + (to - from) * spring;
        if (islocal) transform.localPosition = at; else transform.position = at;
        if (p >= 1f) Destroy(this);
    }
}
