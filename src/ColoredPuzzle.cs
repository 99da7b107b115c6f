/*
 * Holds the target state for each colored button and runs its onSolved delegates when every button
 * matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColoredPuzzle : MonoBehaviour
{
	public string picsPath;
	public ColoredPuzzleButton[] buttons;
	public int[] buttonsCurrectStates;
	public List<EventDelegate> onSolved = new List<EventDelegate>();

	/// <summary>
	/// Returns at the first mismatch. Its length drives the loop, so buttons needs at least as many
	/// entries. It fires again on every Check while everything matches.
	/// </summary>
	public void Check()
	{
		for (int i = 0; i < buttonsCurrectStates.Length; i++)
		{
			if (buttonsCurrectStates[i] != buttons[i].state)
			{
				return;
			}
		}

		foreach (EventDelegate eventDelegate in onSolved)
		{
			eventDelegate.Execute();
		}
	}

	/// <summary>
	/// Only turns off the buttons' 2D colliders, so no further presses reach Check.
	/// </summary>
	public void Disappear()
	{
		foreach (ColoredPuzzleButton button in buttons)
		{
			button.GetComponent<Collider2D>().enabled = false;
		}
	}

	void Start()
	{
	}

	void Update()
	{

	}
}
