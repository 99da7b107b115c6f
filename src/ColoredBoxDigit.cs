/*
 * A Digit variant whose texture file name also includes a number taken from the object's name, so
 * each box can have its own images.
 */
using TouchScript.Gestures;
using UnityEngine;

public class ColoredBoxDigit : Digit
{
	private void Awake()
	{
		digitTexture = GetComponent<UITexture>();
		gesture = GetComponent<TapGesture>();
		gesture.Tapped += (object sender, System.EventArgs args) =>
		{
			Up();
		};
	}

	/// <summary>
	/// Hides Digit.Up. The tap handler here calls this version, which checks the puzzle but plays
	/// no sound. Trimming the listed characters from both ends turns "Digit 3" into "3", so value 9
	/// rolls to 0 and loads "&lt;folder&gt;/0-3".
	/// </summary>
	public new void Up()
	{
		currentValue++;
		currentValue = currentValue % 10;
		digitTexture.mainTexture = Resources.Load<Texture>(digitsFolderName + "/" + currentValue + "-" + System.Convert.ToInt32(gameObject.name.Trim(new char[] { 'D', 'i', 'g', 't', ' ', })));
		puzzleButtonsAttachedTo.Check();
	}

	void Update()
	{

	}
}
