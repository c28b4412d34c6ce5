using UnityEngine;

/// <summary>
/// Owns the round: tells a new player from a returning one, shows the help panel to a new player,
/// restarts the round, marks game over and saves when the application pauses or quits.
/// </summary>
public class GameDirector : MonoBehaviour
{
    /// <summary>
    /// True while the player has no saved game; set when the director wakes, before any Start
    /// reads it.
    /// </summary>
    public static bool isNewBee;
    /// <summary>
    /// False while the help panel is shown to a new player; HelpPanelController.Skip sets it.
    /// </summary>
    public static bool CanRespone;

    public GameObject HelpPanel;
    public GameObject GameOverObject;

    void Awake()
    {
        isNewBee = !PlayerPrefs.HasKey("Score");
        CanRespone = !isNewBee;
        HelpPanel.SetActive(isNewBee);

        NotificationCenter.DefaultCenter().AddObserver(this, "RestartGame");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
    }

    void RestartGame()
    {
        NotificationCenter.DefaultCenter().PostNotification(new Notification(this, "ClearGameBlocks"));
        GlobalParameter.Resetparameter();
        GlobalParameter.updateUI();
        NotificationCenter.DefaultCenter().PostNotification(new Notification(this, "UpdateBlockFactory"));
        GameOverObject.SetActive(false);
    }

    void GameOver()
    {
        GlobalParameter.GameOver = true;
        GlobalParameter.deadtimes++;
        GameOverObject.SetActive(true);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SaveGame();
        }
    }

    void OnApplicationQuit()
    {
        SaveGame();
    }

    void SaveGame()
    {
        NotificationCenter.DefaultCenter().PostNotification(new Notification(this, "Save"));
        PlayerPrefs.Save();
    }
}
