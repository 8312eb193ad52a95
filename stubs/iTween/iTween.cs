// Stand-in for iTween (Pixelplacement): iTween.Hash and iTween.PunchScale, written for this project.
using System;
using System.Collections;
using UnityEngine;

// One running tween on its target GameObject; it removes itself when done. Only the punch-scale tween is here.
public class iTween : MonoBehaviour
{
    private Vector3 punchAmount;
    private float time = 1f;
    private float delay;
    private float elapsed;
    private bool started;
    private Vector3 originalScale;

    // A Hashtable from name, value pairs.
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable hashTable = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            hashTable.Add(args[i], args[i + 1]);
        }
        return hashTable;
    }

    // Punches the target's scale by "amount" (or "x", "y", "z") and settles back to where it was, over "time"
    // seconds (default 1) after "delay" seconds (default 0).
    public static void PunchScale(GameObject target, Hashtable args)
    {
        if (target == null)
        {
            Debug.LogError("iTween Error: PunchScale needs a target GameObject");
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        Vector3 amount = Vector3.zero;
        object value;
        if (TryGet(args, "amount", out value) && value is Vector3)
        {
            amount = (Vector3)value;
        }
        if (TryGet(args, "x", out value))
        {
            amount.x = ToFloat(value);
        }
        if (TryGet(args, "y", out value))
        {
            amount.y = ToFloat(value);
        }
        if (TryGet(args, "z", out value))
        {
            amount.z = ToFloat(value);
        }
        // Only the amount, x, y, z, time and delay keys are read, so keys such as "oncomplete",
        // "looptype" or "easetype" have no effect here, unlike iTween, which honours them.
        tween.punchAmount = amount;
        tween.time = TryGet(args, "time", out value) ? ToFloat(value) : 1f;
        tween.delay = TryGet(args, "delay", out value) ? ToFloat(value) : 0f;
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return;
            }
            started = true;
            originalScale = transform.localScale;
            elapsed = 0f;
            return;
        }
        elapsed += dt;
        float percentage = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        if (percentage >= 1f)
        {
            transform.localScale = originalScale;
            Destroy(this);
            return;
        }
        transform.localScale = originalScale + new Vector3(Punch(punchAmount.x, percentage), Punch(punchAmount.y, percentage), Punch(punchAmount.z, percentage));
    }

    // A decaying spring: 0 at both ends.
    private static float Punch(float amplitude, float value)
    {
        if (value <= 0f || value >= 1f)
        {
            return 0f;
        }
        const float period = 0.3f;
        return amplitude * Mathf.Pow(2f, -10f * value) * Mathf.Sin(value * (2f * Mathf.PI) / period);
    }

    private static bool TryGet(Hashtable args, string key, out object value)
    {
        value = null;
        if (args == null)
        {
            return false;
        }
        foreach (DictionaryEntry entry in args)
        {
            if (entry.Key is string && string.Equals((string)entry.Key, key, StringComparison.OrdinalIgnoreCase))
            {
                value = entry.Value;
                return true;
            }
        }
        return false;
    }

    private static float ToFloat(object value)
    {
        return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
