/*
 * A tappable digit that cycles 0 to 9. Each tap loads that digit's texture, asks the attached
 * NumbersPuzzle to check, and plays a sound.
 */
using TouchScript.Gestures;
using UnityEngine;

public class Digit : MonoBehaviour
{
	protected UITexture digitTexture;
	public int currentValue = 0;

	protected TapGesture gesture;

	public string digitsFolderName="StandartDigits";

	public NumbersPuzzle puzzleButtonsAttachedTo;

	private void Awake()
	{
		digitTexture = GetComponent<UITexture>();
		gesture = GetComponent<TapGesture>();
		gesture.Tapped += (object sender, System.EventArgs args) =>
		{
			Up();
		};
	}

	public void Up()
	{
		// Wraps 9 to 0, because 10 % 10 = 0. The puzzle check runs before the sound is played.
		currentValue++;
		currentValue = currentValue % 10;
		digitTexture.mainTexture = Resources.Load<Texture>(digitsFolderName + "/" + currentValue);
		puzzleButtonsAttachedTo.Check();
		SoundsManager.Instance.NumbersAndButtons();
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
