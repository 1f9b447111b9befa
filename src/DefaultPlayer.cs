/*
 * A tap-driven player. Each single new touch while it is alive zeroes its velocity, pushes it up
 * and raises the jump event. Its EventManager handlers freeze it on death or level end;
 * RegisterToEvents attaches them and UnregisterToEvents removes them. PlayerManager calls
 * RegisterToEvents, then ActivatePlayer, then EnterIdleState, which leaves the body still with no
 * gravity. GameManager.StartGame then calls ExitIdleState to give the gravity back.
 */
using UnityEngine;

/// <summary>
/// The plain player: each tap jumps, with no spin.
/// </summary>
public class DefaultPlayer : BasePlayer
{
    public float pushForce;
    public float ingameGravityScale;

    /// <summary>
    /// Read by BasketScript in ThreePointLimit mode; follows onThreePointLimit.
    /// </summary>
    public bool canScore;

    void Update()
    {
        if (PlayerManager.isPlayerDead)
            return;

        // Exactly one touch is required, so two fingers do nothing, and only the Began phase
        // counts, so a held finger jumps once.
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            OnTap();
        }
    }

    public override void OnTap()
    {
        // Zeroing velocity first makes every jump the same height, as with the Boomerang.
        rb.velocity = Vector2.zero;
        rb.AddForce(Vector2.up * pushForce, ForceMode2D.Impulse);
        EventManager.Instance.SendOnPlayerJumpEvent();
    }

    public void OnPlayerDeath()
    {
        OnFinishLevel();
        visual.PlayDeathAnimation();
    }

    /// <summary>
    /// With zero velocity and zero gravity the body hangs where it is. The static isPlayerDead flag
    /// also stops Update for every player type.
    /// </summary>
    void OnFinishLevel()
    {
        rb.velocity = Vector2.zero;
        rb.gravityScale = 0;
        PlayerManager.isPlayerDead = true;
    }

    void OnThreePointLimit(bool _canScore)
    {
        canScore = _canScore;
    }

    public override void ActivatePlayer()
    {
        rb.gravityScale = ingameGravityScale;
        PlayerManager.isPlayerDead = false;
        gameObject.SetActive(true);

        visual.ActivateVisualPlayer();
    }

    public override void DeactivatePlayer()
    {
        gameObject.SetActive(false);
    }

    public override void EnterIdleState()
    {
        rb.velocity = Vector2.zero;
        rb.gravityScale = 0;
    }

    public override void ExitIdleState()
    {
        rb.gravityScale = ingameGravityScale;
    }

    public override void RegisterToEvents()
    {
        EventManager.Instance.onPlayerDeath += OnPlayerDeath;
        EventManager.Instance.onFinishLevel += OnFinishLevel;
        EventManager.Instance.onThreePointLimit += OnThreePointLimit;
    }

    public override void UnregisterToEvents()
    {
        EventManager.Instance.onPlayerDeath -= OnPlayerDeath;
        EventManager.Instance.onFinishLevel -= OnFinishLevel;
        EventManager.Instance.onThreePointLimit -= OnThreePointLimit;
    }
}
