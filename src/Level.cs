/// <summary>
/// Its gameplay value indexes PlayerManager's player array, choosing the player.
/// </summary>
[System.Serializable]
public class Level {
    public PlayerType currentGameplay;
}
