/*
 * Shows a rate-us prompt when Escape or Backspace is held. Update fires updateEvent every frame
 * the key is down. OnBackPressedHandler is the only subscriber besides an empty default, and it
 * removes itself on first firing, so the prompt opens once. CancelClicked fades the prompt out and
 * re-subscribes it. While the prompt is open, the listed colliders elsewhere are disabled, and the
 * prompt's own colliders turn on when its fade-in ends.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

public class RateUs : MonoBehaviour
{
    public Collider2D[] collidersToDisable;
    public GameObject plsRateUs;
    public GameObject Exit;
    private TweenAlpha fadeOut;
    private TweenAlpha fadeIn;
    /// <summary>
    /// The empty default handler keeps the event non-null, so Update can invoke it with no
    /// subscribers.
    /// </summary>
    private event EventHandler updateEvent = (a, b) => { };

    [SerializeField]
    private bool resetRateUs = false;

    public void OnBackPressedHandler(System.Object sender, System.EventArgs args)
    {
        foreach (var c in collidersToDisable)
        {
            if (c != null)
            {
                c.enabled = false;
            }
        }
        plsRateUs.SetActive(true);
        fadeOut.ResetToBeginning();
        fadeOut.PlayForward();
        updateEvent -= OnBackPressedHandler;
    }

    public void SetActiveColliders(bool value)
    {
        foreach (var c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = value;
        }
    }

    public void ExitClicked()
    {
        Application.Quit();
    }

    public void CancelClicked()
    {
        fadeIn.ResetToBeginning();
        fadeIn.PlayForward();
        SetActiveColliders(false);
        foreach (var c in collidersToDisable)
        {
            if (c != null)
            {
                c.enabled = true;
            }
        }
        updateEvent += OnBackPressedHandler;
    }

    public void RateUsClicked()
    {        
        if (Application.bundleIdentifier == "com.meltevio.detective_story_adfree")
        {
            Application.OpenURL("market://details?id=com.meltevio.detective_story_adfree");
        }
        else
        {
            Application.OpenURL("market://details?id=com.meltevio.detective_story");
        }
        // The Rated flag is set as soon as the store page is opened, and Start deletes it when
        // resetRateUs is ticked.
        PlayerPrefs.SetString("Rated", "True");
    }

    private void Start()
    {
        fadeOut = GetComponents<TweenAlpha>()[0];
        fadeIn = GetComponents<TweenAlpha>()[1];
        fadeOut.onFinished.Add(new EventDelegate(delegate
        {
            SetActiveColliders(true);
        }));
        updateEvent += OnBackPressedHandler;
        if (resetRateUs)
        {
            PlayerPrefs.DeleteKey("Rated");
        }
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Backspace))
        {
            updateEvent(gameObject, null);
        }
    }
}
