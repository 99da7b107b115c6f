/*
 * Rotates the board by each pinned-transform gesture's rotation delta, subscribing when enabled
 * and unsubscribing when disabled, so re-enabling never adds the handler twice.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript.Examples.Checkers
{
    public class Board : MonoBehaviour
    {
        private PinnedTransformGesture gesture;

        void OnEnable()
        {
            gesture = GetComponent<PinnedTransformGesture>();
            gesture.Transformed += transformedHandler;
        }

        void OnDisable()
        {
            gesture.Transformed -= transformedHandler;
        }

        private void transformedHandler(object sender, EventArgs e)
        {
            // Multiplying applies the delta on top of the current local rotation; a 15-degree
            // delta adds 15 degrees about the gesture's axis.
            transform.localRotation *= Quaternion.AngleAxis(gesture.DeltaRotation, gesture.RotationAxis);
        }
    }
}
