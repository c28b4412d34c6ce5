/*
 * Drives Unity's pointer events from a ray instead of a mouse: on each Process call it asks the
 * GearVRRayCaster on the main camera for a hit, moves the reticle to it and calls the hit object's
 * pointer handlers directly. Start must run first, because it finds or adds that raycaster.
 * preHoved carries the previous call's object so that enter and exit can be detected, and Clicked,
 * set by a press, gates drag. Every handler receives null event data, and mouse button 0 acts as
 * the trigger.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GearVRIputModule : BaseInputModule
{
    public GameObject Reticle;
    private GearVRRayCaster raycaster;
    private GameObject preHoved;
    private GameObject curHoved;
    /// <summary>
    /// Set by a press on a hovered object and cleared by a release; drag events are sent only while
    /// it is true.
    /// </summary>
    bool Clicked = false;

    // Use this for initialization
    void Start()
    {
        raycaster = Camera.main.GetComponent<GearVRRayCaster>();
        if (!raycaster)
        {
            raycaster = Camera.main.gameObject.AddComponent<GearVRRayCaster>();
        }
    }
    public override void Process()
    {
        // On a miss the returned hit is default, so its transform is null and the reticle is
        // hidden.
        var hit = raycaster.Raycast();

        //获取点击对象或射线末端对象，射线末端对象常用于停顿提示  
        if (hit.transform != null)
        {
            curHoved = hit.transform.gameObject;
        }
        else
        {
            curHoved = null;
        }

        //射线检测点反映到准星上  
        if (curHoved != null)
        {
            Reticle.SetActive(true);
            Reticle.transform.position = hit.point;
        }
        else
        {
            Reticle.SetActive(false);
        }


        //射线不点击  
        if (curHoved != null && curHoved != preHoved)
        {
            // The branches are exclusive, so a press in this frame is not delivered. Enter fires
            // when the ray moves onto an object; moving straight from one object to another
            // first sends exit to the old one.
            if (preHoved != null && preHoved.GetComponent<IPointerExitHandler>() != null)
            {
                preHoved.GetComponent<IPointerExitHandler>().OnPointerExit(null);
            }
            if (curHoved.GetComponent<IPointerEnterHandler>() != null)
            {
                curHoved.GetComponent<IPointerEnterHandler>().OnPointerEnter(null);
            }
        }
        //射线离开点击对象  
        else if (preHoved != null && curHoved == null)
        {
            if (preHoved.GetComponent<IPointerExitHandler>() != null)
            {
                preHoved.GetComponent<IPointerExitHandler>().OnPointerExit(null);
            }
        }
        //射线选中点击对象  
        else if (curHoved != null && Input.GetMouseButtonDown(0))
        {
            Clicked = true;
            if (curHoved.GetComponent<IPointerDownHandler>() != null)
            {
                curHoved.GetComponent<IPointerDownHandler>().OnPointerDown(null);
            }
        }
        //选中点击对象后抬起手柄  
        else if (curHoved != null && Input.GetMouseButtonUp(0))
        {
            Clicked = false;
            if (curHoved.GetComponent<IPointerUpHandler>() != null)
            {
                curHoved.GetComponent<IPointerUpHandler>().OnPointerUp(null);
            }
            // Up and click go to whatever object is under the ray at release, even if the press
            // began on a different object.
            if (curHoved.GetComponent<IPointerClickHandler>() != null)
            {
                curHoved.GetComponent<IPointerClickHandler>().OnPointerClick(null);
            }
        }
        //点击对象被拖  
        else if (curHoved != null && Input.GetMouseButton(0))
        {
            if (curHoved.GetComponent<IDragHandler>() != null && Clicked == true)
            {
                curHoved.GetComponent<IDragHandler>().OnDrag(null);
            }
        }
        // Kept for the next call's enter and exit comparison.
        preHoved = curHoved;
    }
}
