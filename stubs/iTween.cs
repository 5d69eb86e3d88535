// Stand-in for the iTween animation asset (outside Asset Store code): Hash, and MoveTo and MoveFrom
// along the world position's "x" or "y" over "time" seconds, the calls this game makes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves there frame by frame, then sends "oncomplete" to the target.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }

    /// <summary>Puts the target there at once and moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true); }

    static void Move(GameObject target, Hashtable args, bool backwards)
    {
        Vector3 here = target.transform.position, there = here;
        if (args.Contains("x"))
            there.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y"))
            there.y = Convert.ToSingle(args["y"]);
        iTween tween = target.AddComponent<iTween>();
        tween.from = backwards ? there : here;
        tween.to = backwards ? here : there;
        tween.time = Convert.ToSingle(args["time"]);
        tween.oncomplete = args["oncomplete"] as string;
        target.transform.position = tween.from;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = Math.Min(elapsed / time, 1f);
        transform.position = from + (to - from) * done;
        if (done < 1f)
            return;
        Destroy(this);
        if (oncomplete != null)
            gameObject.SendMessage(oncomplete);
    }
}
