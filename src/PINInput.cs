/*
 * A four-digit PIN pad: each Press appends a digit and lights one star, and every fourth press
 * checks the entry. A match runs onSolved; otherwise wrongAnswer fades and the entry is cleared.
 * Check disables the child colliders, so ActivatePuzle must run before more input, and ClearStars
 * resets the stars separately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PINInput : MonoBehaviour
{
    public UITexture[] stars;
    public InteractableArea wrongAnswer;
    public List<EventDelegate> onSolved = new List<EventDelegate>();
    public TouchScript.Gestures.TapGesture[] buttons;
    private string currentNumber = String.Empty;
    private int state;
    public string currectCombination = string.Empty;

    public void Press(string digit)
    {
        currentNumber += digit;
        state += 1;
        // state counts presses modulo 4: presses one to three light stars 0 to 2, and the fourth
        // wraps to 0, lights star 3 and triggers Check.
        state %= 4;

        if (state == 0)
        {
            Check();

            stars[3].enabled = true;
        }
        else
        {
            stars[state - 1].enabled = true;
        }
    }

    public void Check()
    {
        foreach (var c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }

        if (currentNumber == currectCombination)
        {
            foreach (var e in onSolved)
            {
                e.Execute();
            }
        }
        else
        {
            wrongAnswer.FadeOut();
            currentNumber = String.Empty;
        }
    }

    public void ClearStars()
    {
        foreach (var s in stars)
        {
            s.enabled = false;
        }
    }

    public void ActivatePuzle()
    {
        foreach (var c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = true;
        }
    }

    private void Start()
    {
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true))
        {
            // Widths scale by the aspect over 16:9, so a 4:3 screen gives a factor of 0.75.
            RatioFixer.Instance.Adjust(c, new Vector2(Camera.main.aspect / (16f / 9f), 1f), true);
        }
    }

    private void Update()
    {
    }
}
