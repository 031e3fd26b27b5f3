// Stand-in for the iTween tween asset: only the camera fade its callers use.
using System;
using System.Collections;
using UnityEngine;

/// <summary>The full-screen camera fade: amount 0 is clear, 1 is fully covered; it moves toward its
/// target at a pace that takes the given time.</summary>
public class iTween : MonoBehaviour
{
    public static iTween cameraFade;
    public float amount;
    public float target;
    public float speed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static GameObject CameraFadeAdd()
    {
        if (!cameraFade)
            cameraFade = new GameObject("iTween Camera Fade").AddComponent<iTween>();
        return cameraFade.gameObject;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        cameraFade.target = Convert.ToSingle(args["amount"]);
        float time = Convert.ToSingle(args["time"]);
        cameraFade.speed = time > 0 ? Math.Abs(cameraFade.target - cameraFade.amount) / time : float.MaxValue;
    }

    void Update()
    {
        float step = speed * Time.deltaTime;
        amount = Math.Abs(target - amount) <= step ? target : amount + Math.Sign(target - amount) * step;
    }
}
