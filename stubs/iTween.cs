// A small working replacement of the iTween tween library, written from its callers: Hash, MoveTo and RotateTo, eased in and out along a sine.
// The tween is a component of the object that it moves; it destroys itself when done, and destroying it stops the move.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { easeInOutSine }

    Vector3 from, to;
    float time, elapsed;
    bool turning;

    public static Hashtable Hash(params object[] args) {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, (Vector3)args["position"], (float)args["time"], false); }

    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, rotation, time, true); }

    // A tween towards the target of the one running on that object leaves it running; towards a new target it replaces it.
    static void Launch(GameObject target, Vector3 to, float time, bool turning) {
        iTween running = target.GetComponent<iTween>();
        if (running) {
            if (running.to == to && running.turning == turning) return;
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = turning ? target.transform.rotation.eulerAngles : target.transform.position;
        tween.to = to;
        tween.time = time;
        tween.turning = turning;
    }

    void Update() {
        elapsed += Time.deltaTime;
        float done = Mathf.Min(elapsed / time, 1);
        Vector3 now = from + (to - from) * ((1 - (float)Math.Cos(Math.PI * done)) / 2);
        if (turning) transform.rotation.eulerAngles = now;
        else transform.position = now;
        if (done >= 1) Destroy(this);
    }
}
