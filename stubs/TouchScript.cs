// Stand-in for TouchScript's gestures, which no registry serves. The touch screen is a device:
// TapGesture.Touch and PinnedTransformGesture.Rotate (stand-in-only) deliver what a finger does.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class TapGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Tapped;

        /// <summary>
        /// A finger taps the object. It reaches only an active object whose Collider2D, if it has
        /// one, is enabled, and there each enabled TapGesture; false when it reaches nothing.
        /// </summary>
        public static bool Touch(GameObject target)
        {
            Collider2D collider = target.GetComponent<Collider2D>();
            if (!target.activeInHierarchy || (collider != null && !collider.enabled))
            {
                return false;
            }
            foreach (TapGesture gesture in target.GetComponents<TapGesture>())
            {
                if (gesture.enabled && gesture.Tapped != null)
                {
                    gesture.Tapped(gesture, EventArgs.Empty);
                }
            }
            return true;
        }
    }

    public class PinnedTransformGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Transformed;

        public float DeltaRotation { get; private set; }
        public Vector3 RotationAxis { get; private set; } = new Vector3(0, 0, 1);

        /// <summary>
        /// Two fingers turn the object by the given degrees about the screen's normal.
        /// </summary>
        public static void Rotate(GameObject target, float degrees)
        {
            foreach (PinnedTransformGesture gesture in target.GetComponents<PinnedTransformGesture>())
            {
                if (gesture.Live && gesture.Transformed != null)
                {
                    gesture.DeltaRotation = degrees;
                    gesture.Transformed(gesture, EventArgs.Empty);
                }
            }
        }
    }
}

namespace TouchScript.Hit { }
namespace TouchScript.Pointers { }
namespace TouchScript.Layers { }
