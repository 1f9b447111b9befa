using UnityEngine;

/// <summary>
/// Holds the scene's players, one for each PlayerType, and the one visual that the current player
/// wears.
/// </summary>
public class PlayerManager : MonoBehaviour {

    public static bool isPlayerDead;

    #region PRIVATE_VARIABLES
    [SerializeField]
    private DefaultPlayer defaultPlayer;
    [SerializeField]
    private FlappyPlayer flappyPlayer;
    [SerializeField]
    private Boomerang boomerang;
    [SerializeField]
    private BaseVisualPlayer visual;
    #endregion

    #region PUBLIC_VARIABLES
    public PlayerSkin[] playerSkins;
    public int currentSkin;
    public int coinMultiplier = 1;
    [HideInInspector]
    public BasePlayer currentPlayer;
    #endregion

    /// <summary>
    /// Makes the player for the current level's gameplay the current one, with the visual, and
    /// leaves it waiting idle; the other players are deactivated.
    /// </summary>
    public void SetUpCurrentPlayer() {
        if (currentPlayer != null) {
            currentPlayer.UnregisterToEvents();
            currentPlayer.DetachVisual();
        }

        // In the order of PlayerType; ThreePointLimit plays with the default player.
        BasePlayer[] players = { defaultPlayer, flappyPlayer, boomerang, defaultPlayer };
        currentPlayer = players[(int)GameManager.Instance.currentLevel.currentGameplay];

        foreach (BasePlayer player in players) {
            if (player != null && player != currentPlayer)
                player.DeactivatePlayer();
        }

        currentPlayer.AttachVisual(visual);
        currentPlayer.RegisterToEvents();
        currentPlayer.ActivatePlayer();
        currentPlayer.EnterIdleState();
    }
}
