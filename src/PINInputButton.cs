/*
 * Forwards each tap to the PINInput on the object named "PINPuzzle", passing this GameObject's own
 * name as the digit, so each button's name is the text it enters.
 */
using UnityEngine;
using TouchScript.Gestures;

public class PINInputButton : MonoBehaviour
{
    TapGesture gesture;
    static PINInput puzzle;

    private void Awake()
    {
        gesture = GetComponent<TapGesture>();
        puzzle = GameObject.Find("PINPuzzle").GetComponent<PINInput>();

        gesture.Tapped += (sender, args) =>
                         {                            
                             puzzle.Press(name);
                             SoundsManager.Instance.TerminalButton();
                         };
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
