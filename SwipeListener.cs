/*
 * Forwards swipes from a VRInput component to UnityEvents set in the Inspector: left swipes invoke
 * OnLeft, right swipes invoke OnRight, and other directions are ignored. The handler is added in
 * OnEnable and removed in OnDisable, so a disabled listener receives nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwipeListener : MonoBehaviour
{

    [SerializeField]
    private VRInput m_VRInput;
    [SerializeField]
    private UnityEvent OnLeft;
    [SerializeField]
    private UnityEvent OnRight;
    void OnEnable()
    {
        m_VRInput.OnSwipe += OnSwipe;
    }
    void OnSwipe(VRInput.SwipeDirection swipeDirection)
    {
        switch (swipeDirection)
        {
            case VRInput.SwipeDirection.LEFT:
                OnLeft.Invoke();
                break;
            case VRInput.SwipeDirection.RIGHT:
                OnRight.Invoke();
                break;
        }
    }

    void OnDisable()
    {
        m_VRInput.OnSwipe -= OnSwipe;
    }
    // Use this for initialization
    void Start()
    {

    }

}
