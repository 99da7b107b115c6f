/*
 * Declares an empty MonoBehaviour with no members or behavior.
 */
using UnityEngine;

class SpecialFunctions : MonoBehaviour {
}
