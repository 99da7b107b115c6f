/*
 * Shows the average frame rate on its UILabel, refreshed once every avgFrames frames.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{

	private UILabel label;
	private float time;
	private int i = 0;
	public int avgFrames = 10;

	private void Start()
	{
		label = GetComponent<UILabel>();
	}

	/// <summary>
	/// avgFrames must be at least 1, since i starts counting at 1. Ten frames over 0.2 seconds give
	/// 1 / (0.2 / 10) = 50, which is shown as "50.00".
	/// </summary>
	private void Update()
	{
		i++;
		time += Time.deltaTime;

		if (avgFrames == i)
		{
			label.text = (1f / (time / avgFrames)).ToString("0.00");
			i = 0;
			time = 0f;
		}
	}
}
