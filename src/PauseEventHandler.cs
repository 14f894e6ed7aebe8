/// <summary>
/// Shows the pause button while the player is playing and hides it when the player dies, showing
/// PauseBG instead. A click, or the application being paused, opens the pause dialog, raises
/// OnPause and stops game time by setting the time scale to zero.
/// </summary>
public class PauseEventHandler : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject PauseBG;
    public PauseDialog pauseDialog;
    // Use this for initialization
    void Start()
    {
        Global.PlayerInfo.GameInfo.OnPlayerPlay += this.OnActivePauseButton;
        Global.PlayerInfo.GameInfo.OnPlayerDied += this.OnDeactivePauseButton;

        this.gameObject.SetActiveRecursively(false);
        PauseBG.SetActive(false);
    }

    void OnClick()
    {
        pauseDialog.gameObject.SetActiveRecursively(true);

        if (null != Global.PlayerInfo.GameInfo.OnPause)
        {
            Global.PlayerInfo.GameInfo.OnPause(true);
        }
        UnityEngine.Time.timeScale = 0.0f;
    }

    void OnActivePauseButton()
    {
        this.gameObject.SetActiveRecursively(true);
        PauseBG.SetActive(false);
    }

    void OnDeactivePauseButton()
    {
        this.gameObject.SetActiveRecursively(false);
        PauseBG.SetActive(true);
    }

    /// <summary>
    /// Unity passes true here when the application is being paused, so sending the game to the
    /// background opens the same pause path as a click.
    /// </summary>
    void OnApplicationPause(bool focused)
    {
        if (focused == true)
        {
            OnClick();
        }
    }
}
