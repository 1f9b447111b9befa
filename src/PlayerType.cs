/// <summary>
/// The gameplay of a level; ThreePointLimit plays with the default player.
/// </summary>
public enum PlayerType {
    DefaultPlayer,
    FlappyPlayer,
    Boomerang,
    ThreePointLimit
}
