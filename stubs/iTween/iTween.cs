// Replacement for the iTween plug-in, written from its callers in src/: a component on the object it moves that
// tweens the world position (MoveTo) or the euler angles (RotateTo) and removes itself when done. A new tween of
// the same kind on one object replaces the one running; a time of 0 ends at once.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutSine
    }

    bool rotates;
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    EaseType easeType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, false, (Vector3)args["position"], (float)args["time"], (EaseType)args["easetype"]);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, true, rotation, time, EaseType.linear);
    }

    static void Launch(GameObject target, bool rotates, Vector3 to, float time, EaseType easeType)
    {
        iTween tween = System.Array.Find(target.GetComponents<iTween>(), t => t.rotates == rotates && t.elapsed < t.time);
        if (tween == null)
            tween = target.AddComponent<iTween>();
        tween.rotates = rotates;
        tween.from = rotates ? target.transform.eulerAngles : target.transform.position;
        tween.to = to;
        tween.time = time;
        tween.elapsed = 0;
        tween.easeType = easeType;
        tween.Step(0);
    }

    void Update()
    {
        Step(Time.deltaTime);
    }

    void Step(float delta)
    {
        elapsed += delta;
        bool done = elapsed >= time;
        float t = done ? 1 : elapsed / time;
        if (easeType == EaseType.easeInOutSine)
            t = (1 - Mathf.Cos(Mathf.PI * t)) / 2;
        Vector3 value = done ? to : from + (to - from) * t;
        if (rotates)
            transform.eulerAngles = value;
        else
            transform.position = value;
        if (done)
            Destroy(this);
    }
}
