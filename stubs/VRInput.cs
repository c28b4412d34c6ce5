// A small working replacement for the Gear VR touchpad reader (VRInput): one press, move and
// release of the touchpad (mouse button 0 and Input.mousePosition) makes one swipe in the
// direction of the larger move.
using System;
using UnityEngine;

public class VRInput : MonoBehaviour
{
    public enum SwipeDirection
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    public event Action<SwipeDirection> OnSwipe;

    private Vector3 pressPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0) && OnSwipe != null)
        {
            OnSwipe(Direction(Input.mousePosition - pressPosition));
        }
    }

    private static SwipeDirection Direction(Vector3 move)
    {
        if (Math.Abs(move.x) > Math.Abs(move.y))
        {
            return move.x < 0 ? SwipeDirection.LEFT : SwipeDirection.RIGHT;
        }
        if (move.y != 0)
        {
            return move.y > 0 ? SwipeDirection.UP : SwipeDirection.DOWN;
        }
        return SwipeDirection.NONE;
    }
}
