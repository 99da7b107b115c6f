/*
 * Six toggle buttons, each found by parsing its object name as an index, flip between two states
 * with a fade. When all six match the expected pattern, the onSolved delegates run.
 */
using System.Collections.Generic;
using UnityEngine;

class EbonysPuzzle : MonoBehaviour
{
	public bool[] currentStates = new bool[6];
	/// <summary>
	/// Expected pattern compared index by index with currentStates; both arrays are six long.
	/// </summary>
	public bool[] currectStates = new bool[] { true, false, true, false, true, true };

	public List<EventDelegate> onSolved = new List<EventDelegate>();

	/// <summary>
	/// The button's name must parse to a number from 0 to 5. A button in the true state fades out
	/// and one in the false state fades in. It returns at the first mismatch, so onSolved runs only
	/// when all six match.
	/// </summary>
	public void Up(InteractableArea button)
	{
		currentStates[System.Convert.ToInt32(button.name)] = !currentStates[System.Convert.ToInt32(button.name)];
		
		if (currentStates[System.Convert.ToInt32(button.name)])
		{
			button.FadeOut();
		}
		else
		{
			button.FadeIn();
		}

		for (int i = 0; i < currentStates.Length; i++)
		{
			if (currentStates[i] != currectStates[i])
			{
				return;
			}
		}

		foreach (EventDelegate eventDelegate in onSolved)
		{
			eventDelegate.Execute();
		}

		Debug.Log(gameObject.name + " solved");
	}

	/// <summary>
	/// Child "0" loads "Ebonys/Powdered/1": each name is parsed and increased by one. Only active
	/// UITextures, this object's own included, are changed, and each name must parse as a number.
	/// </summary>
	public void MakeButtonsPowdered()
	{
		string path;
		foreach (UITexture uITexture in GetComponentsInChildren<UITexture>())
		{
			path = "Ebonys/Powdered/" + (System.Convert.ToInt32(uITexture.name) + 1);
			uITexture.mainTexture = Resources.Load<Texture>(path);
		}
	}
}
