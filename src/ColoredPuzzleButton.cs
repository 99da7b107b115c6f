/*
 * A tappable puzzle button that steps through states 1 to 5, swaps its texture to match, replays
 * its fade and asks its ColoredPuzzle to check for a solution.
 */
using TouchScript.Gestures;
using UnityEngine;

public class ColoredPuzzleButton : MonoBehaviour
{
	public int index;
	private UITexture texture;
	public int state = 1;
	public ColoredPuzzle puzzle;
	private TapGesture gesture;
	private TweenAlpha fadeOut;

	private void Awake()
	{
		fadeOut = GetComponent<TweenAlpha>();
		gesture = GetComponent<TapGesture>();
		texture = GetComponent<UITexture>();

		gesture.Tapped += (object sender, System.EventArgs args) =>
		{
			Press(null, null);
		};
	}

	/// <summary>
	/// Steps the state 1→2→…→5→1: the modulo turns 5 into 0 before the increment. The sender and
	/// args are ignored.
	/// </summary>
	public void Press(object sender, System.EventArgs args)
	{	
		state %= 5;
		state++;
		// The texture path is picsPath, the state, a dash and the button index, so state 3 on
		// button 2 loads picsPath + "3-2".
		texture.mainTexture = Resources.Load<Texture>(puzzle.picsPath + state + "-" + index);
		fadeOut.ResetToBeginning();
		fadeOut.PlayForward();
		puzzle.Check();
	}

	void Start()
	{
	}

	void Update()
	{

	}
}
