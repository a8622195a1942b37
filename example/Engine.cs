// The engine's part of the start: the frame loop in Unity's order, a plain physics step with box
// contacts, and Unity's messages, which are private methods, called by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Engine
{
    public const float Step = 0.02f;
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

    // Starts a fresh level: no objects in it and no requests.
    public Engine()
    {
        GameObject.level.Clear();
        Application.quitRequested = false;
        Application.levelToLoad = -1;
    }

    // One frame with these keys: left and right held (horizontal -1 or 1), jump and escape pressed.
    public void Frame(float horizontal, bool jump = false, bool escape = false)
    {
        Input.horizontal = horizontal;
        Input.down.Clear();
        if (jump) Input.down.Add("Jump");
        if (escape) Input.down.Add("Escape");
        Time.deltaTime = Step;
        Time.realtimeSinceStartup += Step;
        foreach (var script in Active<MonoBehaviour>())
            if (script.gameObject.activeSelf && started.Add(script)) script.Call("Start");
        Send("FixedUpdate");
        Physics();
        Send("Update");
    }

    // The components of type T on the level's active objects.
    public static List<T> Active<T>() => GameObject.level.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToList();

    void Send(string message)
    {
        foreach (var script in Active<MonoBehaviour>())
            if (script.gameObject.activeSelf && started.Contains(script)) script.Call(message);
    }

    // Each body falls and moves, unless it would run into a solid collider: then it rests where it
    // was, touching it. Pairs that start to touch get OnTriggerEnter or OnCollisionEnter.
    void Physics()
    {
        var colliders = Active<Collider>();
        var now = new HashSet<(Collider, Collider)>();
        foreach (var body in Active<Rigidbody>())
        {
            Transform own = body.transform;
            Collider collider = body.GetComponent<Collider>();
            body.velocity += new Vector3(0, -9.81f * Step, 0);
            Vector3 target = (body.pendingPosition ?? own.position) + body.velocity * Step;
            body.pendingPosition = null;
            var solids = colliders.Where(c => c != collider && !c.isTrigger && !collider.isTrigger && Overlap(target, own.localScale, c)).ToList();
            if (solids.Count == 0) own.position = target;
            else body.velocity = new Vector3(0, 0, 0);
            foreach (var solid in solids)
            {
                now.Add((collider, solid));
                now.Add((solid, collider));
            }
        }
        foreach (var a in colliders)
            foreach (var b in colliders)
                if (a != b && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    && Overlap(a.transform.position, a.transform.localScale, b))
                    now.Add((a, b));
        foreach (var (a, b) in now)
            if (!contacts.Contains((a, b)) && a.gameObject.activeSelf && b.gameObject.activeSelf)
                foreach (var script in a.gameObject.GetComponents<MonoBehaviour>())
                    if (a.isTrigger || b.isTrigger) script.Call("OnTriggerEnter", b);
                    else script.Call("OnCollisionEnter", new Collision(b.gameObject));
        contacts = now;
    }

    static bool Overlap(Vector3 at, Vector3 size, Collider other)
    {
        Vector3 distance = at - other.transform.position, reach = (size + other.transform.localScale) * 0.5f;
        return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
    }
}
