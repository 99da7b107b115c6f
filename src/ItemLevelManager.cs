using UnityEngine;

/// <summary>
/// Holds the level's items to find; a hint marks one of those still active.
/// </summary>
public class ItemLevelManager : MonoBehaviour
{
    public static ItemLevelManager Instance { get; private set; }
    public GameObject hintEffect;

    void Awake()
    {
        Instance = this;
    }

    public static ItemLevelManager GetInstance()
    {
        return Instance;
    }

    public bool HighlightPossibility()
    {
        return GetComponentsInChildren<ItemToFind>().Length > 0;
    }

    /// <summary>
    /// Moves the hint effect onto a random item left to find and shows it.
    /// </summary>
    public void EnableRandomHint()
    {
        ItemToFind[] items = GetComponentsInChildren<ItemToFind>();
        hintEffect.transform.position = items[Random.Range(0, items.Length)].transform.position;
        hintEffect.SetActive(true);
    }
}
