using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// A slot of the inventory: the gesture that takes its tap and the texture of the item in it.
/// </summary>
public class InventorySlot : MonoBehaviour
{
    public TapGesture once;
    public UITexture itemInSlotTexture;
}
