using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static int counter;

    /// <summary>
    /// Slides the inventory up with its TweenPosition.
    /// </summary>
    public void UpInventory()
    {
        TweenPosition goUp = GetComponent<TweenPosition>();
        goUp.ResetToBeginning();
        goUp.PlayForward();
    }
}
