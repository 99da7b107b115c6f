/*
 * Shows one texture from states on a UITexture; OnClick cycles through them and LoadStartState
 * jumps to a given index.
 */
using UnityEngine;

public class StatesButton : MonoBehaviour
{
    public UITexture showingTexture;
    public Texture[] states;
    public TweenAlpha resetImage;
    public TouchScript.Gestures.TapGesture gesture;
    private int currentState;
    protected virtual void Start()
    {
    }

    void Update()
    {

    }
    public virtual void OnClick()
    {
        // Increments before the modulo, so from state 0 with two textures the first click shows
        // states[1]; LoadStartState leaves currentState unchanged.
        showingTexture.mainTexture = states[(++currentState) % states.Length];

    }

    public virtual void LoadStartState(int stateIndex)
    {
        showingTexture.mainTexture = states[stateIndex];
    }
}
