// Stand-in for the LeanTween tweening library: fades and turns, advanced each frame by its own MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time, passed, delay;
    internal bool unscaled, loop;
    internal Action<float> apply;
    internal Action done;

    LTDescr With(Action change)
    {
        change();
        return this;
    }

    public LTDescr setOnComplete(Action onComplete) => With(() => done = onComplete);

    public LTDescr setIgnoreTimeScale(bool ignore) => With(() => unscaled = ignore);

    public LTDescr setDelay(float seconds) => With(() => delay = seconds);

    public LTDescr setLoopClamp() => With(() => loop = true);
}

public class LeanTween : MonoBehaviour
{
    static List<LTDescr> tweens = new();
    static LeanTween runner;

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (runner?.gameObject.destroyed != false)
        {
            runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        var tween = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = -1;
        return Add(canvasGroup.gameObject, time, f =>
        {
            from = from < 0 ? canvasGroup.alpha : from;
            canvasGroup.alpha = from + (to - from) * f;
        });
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        float last = 0;
        return Add(gameObject, time, f =>
        {
            gameObject.transform.eulerAngles += axis * (add * (f - last));
            last = f;
        });
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);

    void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            var dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (t.target.destroyed)
            {
                tweens.Remove(t);
            }
            else if (t.delay > 0)
            {
                t.delay -= dt;
            }
            else
            {
                t.passed = Math.Min(t.passed + dt, t.time);
                t.apply(t.passed / t.time);
                if (t.passed >= t.time && t.loop)
                {
                    t.passed = 0;
                    t.apply(0);
                }
                else if (t.passed >= t.time)
                {
                    tweens.Remove(t);
                    t.done?.Invoke();
                }
            }
        }
    }
}
