/*
 * A scene-wide on-screen log: Awake records the latest instance, and WriteLine appends a line to
 * its label when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Console : MonoBehaviour
{
	private static Console instance;

	public static Console Instance
	{
		get
		{
			return instance;
		}
	}

	public UILabel label;

	private void Awake()
	{
		// The last Console to wake replaces any earlier one. Instance stays null until one wakes.
		instance = this;
	}

	public void WriteLine(string text)
	{
		if (label != null)
		{
			label.text += text + "\n";
		}
	}

	void Start()
	{
	}

	void Update()
	{

	}
}
