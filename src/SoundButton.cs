/*
 * Sound on/off toggle: a click flips SoundsManager.SoundsActive, texture 0 shows sound on and
 * texture 1 shows it off, and Start matches the texture to the saved setting.
 */
using UnityEngine;

public class SoundButton : StatesButton
{

    public override void OnClick()
    {
        SoundsManager.Instance.SoundsActive = !SoundsManager.Instance.SoundsActive;
        if (SoundsManager.Instance.SoundsActive)
            LoadStartState(0);
        else
            LoadStartState(1);
    }

    public void LoadStartState()
    {
        if (SoundsManager.Instance.SoundsActive)
            LoadStartState(0);
        else
            LoadStartState(1);
    }
    protected override void Start()
    {
        base.Start();
        LoadStartState();
    }
}
