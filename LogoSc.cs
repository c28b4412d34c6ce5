/*
 * On Start, waits EnterTime seconds, 3 by default, and then starts loading the Main scene
 * asynchronously, which replaces the current scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoSc : MonoBehaviour
{

    // Use this for initialization

    void Start()
    {
        StartCoroutine(EnterGameStart(EnterTime));
    }


    public float EnterTime = 3f;

    #region 进入游戏
    IEnumerator EnterGameStart(float time)
    {
        yield return new WaitForSeconds(time);

        SceneManager.LoadSceneAsync("Main");
    }

    #endregion
}
