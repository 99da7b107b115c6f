/*
 * Empty MonoBehaviour: no fields or methods, so adding it does nothing.
 */
using UnityEngine;

public class ItemPresenter : MonoBehaviour
{
}
