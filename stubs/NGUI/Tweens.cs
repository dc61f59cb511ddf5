// Stand-in for the NGUI UI library (not NGUI itself): tweens. PlayForward plays one over its
// duration in scaled time, applying its value each frame; at the end every onFinished callback runs.
// ResetToBeginning rewinds it to its start value.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    bool playing;

    public void PlayForward() { playing = true; }

    public void ResetToBeginning()
    {
        factor = 0;
        Sample(0);
    }

    void Update()
    {
        if (!playing) return;
        factor = duration > 0 ? Mathf.Clamp(factor + Time.deltaTime / duration, 0, 1) : 1;
        Sample(factor);
        if (factor < 1) return;
        playing = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float f) { GetComponent<UIWidget>().alpha = from + (to - from) * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenWidth : UITweener
{
    public int from = 100, to = 100;
    protected override void Sample(float f) { GetComponent<UIWidget>().width = (int)(from + (to - from) * f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}
