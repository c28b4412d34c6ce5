/*
 * Skip sets GameDirector.CanRespone to true, then deactivates this panel's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanelController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    public void Skip()
    {
        GameDirector.CanRespone = true;
        gameObject.SetActive(false);

    }
}
