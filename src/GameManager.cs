using UnityEngine;

/// <summary>
/// The start of the game: applies the audio settings and sets up the current player, which waits
/// idle until the Play button; a player death ends the game.
/// </summary>
public class GameManager : MonoBehaviour {

    #region PUBLIC_VARIABLES
    public AudioManager audioManager;
    public PlayerManager playerManager;
    public UserData userData = new UserData();
    public Level currentLevel = new Level();
    public bool hasSavedGames;
    public bool CanVibrate = true;
    #endregion

    private void Awake() {
        _instance = this;
    }

    private void Start() {
        audioManager.InitAudioManager();
        playerManager.SetUpCurrentPlayer();
        EventManager.Instance.onPlayerDeath += OnPlayerDeath;
    }

    /// <summary>
    /// Called when the play button is pressed
    /// </summary>
    public void StartGame() {
        playerManager.currentPlayer.ExitIdleState();
        EventManager.Instance.SendOnGameStarted();
    }

    private void OnPlayerDeath() {
        EventManager.Instance.SendOnGameEnded();
    }

    #region SINGLETON_PATTERN
    private static GameManager _instance;

    public static GameManager Instance {
        get {
            return _instance;
        }
    }
    #endregion
}
