/*
 * Ball visual: on death it hides the ball sprite and plays an explosion particle, and on activate
 * or respawn it shows the sprite again. Skins swap the sprite, the explosion texture and the trail
 * colour. A skin colour with zero alpha turns the trail off entirely.
 */
using UnityEngine;

public class Ball : BaseVisualPlayer
{
    #region PRIVATE_VARIABLES
    [SerializeField]
    private GameObject ball;
    [SerializeField]
    private SpriteRenderer ballRenderer;
    [SerializeField]
    private ParticleSystem dieFx;
    [SerializeField]
    private ParticleSystemRenderer dieFxRenderer;
    [SerializeField]
    private Animation anim;
    [SerializeField]
    private TrailRenderer trail;
    #endregion

    /// <summary>
    /// Plays the death animation.
    /// </summary>
    public override void PlayDeathAnimation() {
        ball.SetActive(false);
        dieFx.gameObject.SetActive(true);
        // Play(false) starts only this particle system, not its children.
        dieFx.Play(false);
    }

    /// <summary>
    /// Resets the ball.
    /// </summary>
    public void ResetBall() {
        ball.SetActive(true);
        // Turning off the effect's object also halts any explosion still playing.
        dieFx.gameObject.SetActive(false);
    }

    public override void ActivateVisualPlayer() {
        ResetBall();
    }

    public override void DeactivateVisualPlayer() {
        ball.SetActive(false);
    }

    /// <summary>
    /// Changes the skin.
    /// </summary>
    /// <param name="_newSprite">The new sprite.</param>
    /// <param name="_texture">The texture.</param>
    /// <param name="_ballColor">Color of the ball.</param>
    public override void ChangeSkin(Sprite _newSprite, Texture _texture, Color _ballColor) {
        //Change sprite
        ballRenderer.sprite = _newSprite;
        //Change texture for explosion
        dieFxRenderer.material.SetTexture("_MainTex", _texture);

        // For example, colour (1,0,0,0) disables the trail, while (1,0,0,1) draws it solid red
        // from start to end.
        if (_ballColor.a == 0) {
            trail.gameObject.SetActive(false);
        } else {
            trail.gameObject.SetActive(true);
            trail.startColor = _ballColor;
            trail.endColor = _ballColor;
        }
    }

    public override void PlayRespawnAnimation() {
        // The respawn clip is optional; without an Animation the ball just reappears.
        if (anim != null)
            anim.Play("RespawnBall");
        ball.SetActive(true);
    }
}
