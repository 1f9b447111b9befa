/*
 * Player that jumps on each tap and toggles spinning with it. Update reads single-touch taps
 * unless PlayerManager.isPlayerDead is set; FixedUpdate caps speed and turns the body by
 * currentRotSpeed. OnTap flips between rotateSpeed and zero, resets velocity and adds an upward
 * impulse. Death and level finish, subscribed through RegisterToEvents, freeze the body and set
 * isPlayerDead; ActivatePlayer clears it, restores gravity and starts spinning again.
 */
using UnityEngine;

public class Boomerang : BasePlayer
{
    public float pushForce;
    public float rotateSpeed;
    public float ingameGravityScale;

    public bool isSpinning;
    float currentRotSpeed;

    void Update()
    {

        if (PlayerManager.isPlayerDead)
            return;
        // Only exactly one touch counts, so a second finger on screen makes taps ignored.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                OnTap();
            }

        }
    }

    void FixedUpdate()
    {
        // Caps speed at 20, so a velocity of (0,30) becomes (0,20).
        rb.velocity = Vector3.ClampMagnitude(rb.velocity, 20f);
        rb.MoveRotation(rb.rotation + (currentRotSpeed * Time.fixedDeltaTime));
    }

    public override void OnTap()
    {

        if (isSpinning)
        {
            currentRotSpeed = 0;
            isSpinning = false;
        }
        else
        {
            currentRotSpeed = rotateSpeed;
            isSpinning = true;
        }

        // Zeroing velocity before the impulse gives every jump the same height however fast the
        // body was falling.
        rb.velocity = Vector2.zero;
        rb.AddForce(Vector2.up * pushForce, ForceMode2D.Impulse);
        EventManager.Instance.SendOnPlayerJumpEvent();
    }

    public void OnPlayerDeath()
    {

        rb.velocity = Vector2.zero;
        rb.gravityScale = 0;
        currentRotSpeed = 0;
        // The body ends with speed zero while isSpinning stays true, so ActivatePlayer must
        // restore currentRotSpeed.
        isSpinning = true;
        PlayerManager.isPlayerDead = true;
        visual.PlayDeathAnimation();
    }


    /// <summary>
    /// Freezes like death but plays no death animation.
    /// </summary>
    void OnFinishLevel()
    {

        rb.velocity = Vector2.zero;
        rb.gravityScale = 0;
        PlayerManager.isPlayerDead = true;

       

        currentRotSpeed = 0;
        isSpinning = true;
    }

    public override void ActivatePlayer()
    {

        rb.gravityScale = ingameGravityScale;
        PlayerManager.isPlayerDead = false;

        isSpinning = true;
        currentRotSpeed = rotateSpeed;
        rb.rotation = 0;
        gameObject.SetActive(true);

        visual.ActivateVisualPlayer();
    }

    public override void DeactivatePlayer()
    {
        isSpinning = true;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Zero gravity and velocity hold the body in place until ExitIdleState restores
    /// ingameGravityScale.
    /// </summary>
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
    }

    /// <summary>
    /// Must remove the same handlers RegisterToEvents added, or they keep firing after the player
    /// is swapped out.
    /// </summary>
    public override void UnregisterToEvents()
    {
        EventManager.Instance.onPlayerDeath -= OnPlayerDeath;
        EventManager.Instance.onFinishLevel -= OnFinishLevel;

    }
}
