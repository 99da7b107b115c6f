using UnityEngine;

/// <summary>
/// An area that fades with its two TweenAlphas: the first fades it out, the second back in.
/// </summary>
public class InteractableArea : MonoBehaviour
{
    public void FadeOut()
    {
        Play(GetComponents<TweenAlpha>()[0]);
    }

    public void FadeIn()
    {
        Play(GetComponents<TweenAlpha>()[1]);
    }

    public void ActivateColliders()
    {
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = true;
        }
    }

    private void Play(TweenAlpha fade)
    {
        fade.ResetToBeginning();
        fade.PlayForward();
    }
}
