// Stand-in for iTween: Hash and ValueTo, a float run linearly over the frames that calls its onupdate and oncomplete methods by name on the target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    static readonly List<iTween> live = new List<iTween>();

    readonly GameObject target;
    readonly float from, to, time;
    readonly string onupdate, oncomplete;
    float elapsed;
    bool dead;

    static iTween()
    {
        Engine.Tick += Step;
        Engine.Cleared += Clear;
    }

    iTween(GameObject target, Hashtable args)
    {
        this.target = target;
        // Reads only from, to, time, onupdate and oncomplete; keys iTween honours, such as delay,
        // easetype or looptype, are ignored.
        from = Number(args, "from", 0f);
        to = Number(args, "to", 1f);
        time = Number(args, "time", 1f);
        onupdate = args["onupdate"] as string;
        oncomplete = args["oncomplete"] as string;
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        live.Add(new iTween(target, args));
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        object v = args[key];
        return v == null ? fallback : Convert.ToSingle(v);
    }

    static void Step()
    {
        float dt = Time.deltaTime;
        foreach (iTween t in live.ToArray()) t.Advance(dt);
        live.RemoveAll(t => t.dead);
    }

    static void Clear()
    {
        foreach (iTween t in live) t.dead = true;
        live.Clear();
    }

    void Advance(float dt)
    {
        if (dead) return;
        if (target == null)
        {
            dead = true;
            return;
        }
        elapsed += dt;
        bool done = time <= 0f || elapsed + 1e-4f >= time;
        float value = done ? to : from + (to - from) * (elapsed / time);
        if (onupdate != null) target.SendMessage(onupdate, value);
        if (!done) return;
        dead = true;
        if (oncomplete != null && target != null) target.SendMessage(oncomplete);
    }
}
