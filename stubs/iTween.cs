// Stand-in for the iTween tweening library (outside code that can't be had here): MoveBy and RotateBy on x, ping-pong forever.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour
{
    public float time = 1f;
    bool rotate;
    float amount, delay;
    string easeType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Add(target, args, false);
    }

    // x is a fraction of a full turn.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Add(target, args, true);
    }

    /// <summary>
    /// Only x, delay and easeType are read from the hash. A "time" entry is ignored, so each leg
    /// lasts the field's 1 second, while iTween takes the duration from "time". Any y and z are
    /// also ignored.
    /// </summary>
    static void Add(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.amount = System.Convert.ToSingle(args["x"]) * (rotate ? 360f : 1f);
        tween.delay = System.Convert.ToSingle(args["delay"]);
        tween.easeType = (string)args["easeType"];
    }

    // Only loopType pingPong is passed: back and forth forever.
    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        Vector3 position = transform.localPosition, angles = transform.localEulerAngles;
        for (float t = 0f; ; t += Time.deltaTime)
        {
            float p = t / time % 2f;
            Vector3 by = new Vector3(amount * Ease(p > 1f ? 2f - p : p), 0f, 0f);
            if (rotate) transform.localEulerAngles = angles + by;
            else transform.localPosition = position + by;
            yield return null;
        }
    }

    float Ease(float p)
    {
        if (easeType == "easeInOutBack")
        {
            float s = 1.70158f * 1.525f;
            return p < 0.5f
                ? 2f * p * 2f * p * ((s + 1f) * 2f * p - s) / 2f
                : ((2f * p - 2f) * (2f * p - 2f) * ((s + 1f) * (2f * p - 2f) + s) + 2f) / 2f;
        }
        if (easeType == "easeInOutExpo")
        {
            if (p <= 0f || p >= 1f) return p;
            return p < 0.5f ? System.MathF.Pow(2f, 20f * p - 10f) / 2f : (2f - System.MathF.Pow(2f, 10f - 20f * p)) / 2f;
        }
        return p;
    }
}
