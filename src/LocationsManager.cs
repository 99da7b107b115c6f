using UnityEngine;

public class LocationsManager : MonoBehaviour
{
    public int levelNumber;
    public static int statLevelNUmber;
    public Location currentLocation;

    void Awake()
    {
        // Copies the inspector value into the static field, so scripts read it without an instance.
        statLevelNUmber = levelNumber;
    }
}
