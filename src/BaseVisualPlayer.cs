/*
 * Contract for the player visuals that BasePlayer attaches: activation, death and respawn
 * animations, and skin changes.
 */
using UnityEngine;

public abstract class BaseVisualPlayer : MonoBehaviour
{
    public abstract void ActivateVisualPlayer();
    public abstract void DeactivateVisualPlayer();
    public abstract void PlayDeathAnimation();
    public abstract void ChangeSkin(Sprite _newSkin, Texture _newTexture, Color _newColor);
    public abstract void PlayRespawnAnimation();
}
