/*
 * Holds two sizes, sizeInMain and sizeInSpairs; no behaviour.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public Vector2 sizeInMain;
    public Vector2 sizeInSpairs;
}
