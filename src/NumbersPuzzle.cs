/*
 * A combination lock panel built from child Digit components. Check joins their current values in
 * hierarchy order and, when they match currectCombination, runs the onSolved delegates and plays
 * the unlock sound. Appear and Disappear fade the panel with two TweenAlpha components and switch
 * the child colliders along with it. A tap on the close button calls Disappear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

public class NumbersPuzzle : MonoBehaviour
{
	public string currectCombination;
	public List<EventDelegate> onSolved = new List<EventDelegate>();
	
	private Digit[] combination;
    private TweenAlpha fadeOut;
    private TweenAlpha fadeIn;
	public TapGesture closeButtonCollider;
	private bool isEnabled;
	
	private void Awake()
	{
        combination = GetComponentsInChildren<Digit>();
        fadeOut = GetComponents<TweenAlpha>()[0];
        fadeIn = GetComponents<TweenAlpha>()[1];
        // The first tween runs alpha 0 to 1 and shows the panel, and the second runs 1 to 0 and
        // hides it, so their order on the GameObject matters.
        fadeOut.from = fadeIn.to = 0f;
        fadeOut.to = fadeIn.from = 1f;
        fadeOut.onFinished.Add(new EventDelegate(delegate
            {
                SetActiveColliders(true);
            }));
        // If closeButtonCollider is unassigned, the exception is caught and the panel simply has
        // no close tap.
        try
        {
            closeButtonCollider.Tapped += delegate
                {
                    Disappear();
                };
        }
        catch (Exception)
        {
        }
	}
	
	public void Check()
	{
		string enteredCombination = String.Empty;

		foreach	(Digit d in combination)
		{
			// Digits showing 4, 0 and 7 in child order build "407".
			enteredCombination += d.currentValue.ToString();
		} 

		if (enteredCombination == currectCombination)
		{
			foreach (var e in onSolved) 
			{
				e.Execute();
			}

			Debug.Log(gameObject.name + " solved!");
			
			SoundsManager.Instance.DoorAndLocksOpening();
		}
	}

    public void Appear()
    {
        if (!isEnabled)
        {
			fadeOut.ResetToBeginning();
			fadeOut.PlayForward();
			SetActiveColliders(true);
			isEnabled = true;
        }
    }

    public void Disappear()
    {
        if (GetComponent<UITexture>().alpha != 0f)
        {
			fadeIn.ResetToBeginning();
			fadeIn.PlayForward();
        }
		SetActiveColliders(false);
        isEnabled = false;
		SoundsManager.Instance.NumbersAndButtons();
    }
	
	public void ActivateGameObject()
	{
        gameObject.SetActive(true);
	}
	
	public void DeactivateGameObject()
	{
        gameObject.SetActive(false);
	}
	
	private void SetActiveColliders(bool value)
	{
		foreach (var c in GetComponentsInChildren<Collider2D>())
		{
			c.enabled = value;
		}      
	}

    private void Start()
    {
    }

    private void Update()
    {
    }
}
