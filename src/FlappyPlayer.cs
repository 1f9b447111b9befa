/// <summary>
/// A default player whose own flag decides a perfect shot in Flappy mode.
/// </summary>
public class FlappyPlayer : DefaultPlayer
{
    public bool isPerfect;

    public override void ActivatePlayer()
    {
        base.ActivatePlayer();
        isPerfect = true;
    }
}
