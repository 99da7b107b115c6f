/*
 * Toggles a menu panel between two positions: each button press flips state and replays either
 * goDown or goUp from its start. The second TweenPosition on the object moves the panel up, and
 * the first moves it down. LoadMainMenu hands off to LevelLoader.
 */
using UnityEngine;
using TouchScript.Gestures;

public class SaveAndExit : MonoBehaviour
{

    public static SaveAndExit Instance { get; private set; }
	[HideInInspector]
	public bool state = false;
	private TweenPosition goUp;
	private TweenPosition goDown;

	public SaveAndExit() {
        Instance = this;
	}
		
	void Awake () {
		goUp = GetComponents<TweenPosition>()[1];
		goDown = GetComponents<TweenPosition>()[0];
	}
	
	public void OnButtonPressed() {
		if (!state) {
            state = true;
            goDown.ResetToBeginning();
            goDown.PlayForward();
		}
		else
		{
            state = false;
            goUp.ResetToBeginning();
            goUp.PlayForward();
		}
		SoundsManager.Instance.NumbersAndButtons();
	}
	
	public void LoadMainMenu() {
	
		LevelLoader.Instance.Load(null);
        
    }

	private void Start() {
	}

	private void Update() {
	}
}
