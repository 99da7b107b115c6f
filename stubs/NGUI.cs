// Stand-in for NGUI (widgets, buttons, tweens, EventDelegate, NGUITools), which no registry serves.
// Nothing is drawn: widgets keep their size, alpha, texture, sprite and text for the host to show.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public float alpha = 1f;

    /// <summary>
    /// Anchors the widget to the target; no layout is computed, so nothing changes.
    /// </summary>
    public void SetAnchor(GameObject target)
    {
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
}

public class UISpriteAnimation : MonoBehaviour
{
    public void Play()
    {
        Debug.Log("Animation " + name + " plays");
    }
}

/// <summary>
/// Runs its onClick delegates when NGUI sends it the OnClick message.
/// </summary>
public class UIButton : MonoBehaviour
{
    public Color defaultColor = new Color(1, 1, 1, 1);
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        foreach (EventDelegate e in onClick.ToArray())
        {
            e.Execute();
        }
    }
}

/// <summary>
/// An enabled tween waits its delay, then moves its value from 'from' to 'to' over its duration,
/// disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private float factor;
    private float waited;

    public void PlayForward()
    {
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        waited = 0f;
        Sample(0f);
    }

    void Update()
    {
        waited += Time.deltaTime;
        if (waited < delay)
        {
            return;
        }
        factor = duration <= 0f || factor + Time.deltaTime / duration > 0.9999f ? 1f : factor + Time.deltaTime / duration;
        Sample(factor);
        if (factor == 1f)
        {
            enabled = false;
            foreach (EventDelegate e in onFinished.ToArray())
            {
                e.Execute();
            }
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = from + (to - from) * factor;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public class EventDelegate
{
    public delegate void Callback();

    internal readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        callback();
    }
}

public static class NGUITools
{
    /// <summary>
    /// Instantiates the prefab as a child of the parent, at its origin.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }
}
