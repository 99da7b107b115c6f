/*
 * Fades a back button in and out with two TweenAlpha components taken in component order. The
 * first (fadeOut) goes from alpha 0 to 1 and then restores the button color and collider. The
 * second (fadeIn) goes from 1 to 0 and then deactivates the object. Start fits the collider to the
 * screen aspect and hides the button.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	private TweenAlpha fadeOut;
	private TweenAlpha fadeIn;
	private UIButton button;
	private BackButton backButtonInstance;
	private Collider2D thisCollider;

	private void Awake()
	{
		// At least two TweenAlpha components must be present, and their order on the object
		// decides which one shows the button and which one hides it.
		fadeOut = GetComponents<TweenAlpha>()[0];
		fadeIn = GetComponents<TweenAlpha>()[1];
		fadeOut.from = fadeIn.to = 0;
		fadeOut.to = fadeIn.from = 1;
		fadeIn.onFinished.Add(new EventDelegate(() =>
		{
			gameObject.SetActive(false);
		}));
		fadeOut.onFinished.Add(new EventDelegate(() =>
		{
			button.defaultColor = new Color(1, 1, 1, 1);
		}));
		button = GetComponent<UIButton>();
		thisCollider = GetComponent<Collider2D>();
		// The lambda reads thisCollider when the tween finishes, so assigning it on the line
		// before is enough.
		fadeOut.onFinished.Add(new EventDelegate(() =>
		{
			thisCollider.enabled = true;
		}));
	}

	public void SetActiveBackButton(bool value)
	{
		if (value == true)
		{
			ActivateBackButton();
		}
		else
		{
			DeactivateBackButton();
		}
	}

	public void ActivateBackButton()
	{
		gameObject.SetActive(true);
		// Stops a hide that is still running, so its finish handler cannot deactivate the button
		// after it has been shown again.
		fadeIn.enabled = false;
		fadeOut.ResetToBeginning();
		fadeOut.PlayForward();
	}

	public void DeactivateBackButton()
	{
		fadeIn.ResetToBeginning();
		fadeIn.PlayForward();
		// Taps are blocked as soon as the hide starts, not when it ends.
		thisCollider.enabled = false;
	}

	private void Start()
	{
		// Passes the aspect ratio relative to 16:9, so a 4:3 screen gives 1.333 / 1.778 = 0.75 for
		// x.
		RatioFixer.Instance.Adjust(thisCollider, new Vector2(Camera.main.aspect / (16f / 9f), 1), true);
		gameObject.SetActive(false);
	}

	void Update()
	{

	}
}
