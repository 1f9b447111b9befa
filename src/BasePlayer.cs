/*
 * Base for player controllers: caches the Rigidbody2D in Awake and holds one visual. AttachVisual
 * parents the visual under the player at its origin, and DetachVisual releases it to the scene
 * root. Subclasses supply activation, idle and event registration.
 */
using UnityEngine;

public abstract class BasePlayer : MonoBehaviour
{
    protected BaseVisualPlayer visual;

    [HideInInspector]
    public Rigidbody2D rb;

    #region METHODS
    private void Awake() {
        rb = GetComponent<Rigidbody2D>();
    }

    public void AttachVisual(BaseVisualPlayer _visual) {
        visual = _visual;
        // Passing false keeps the local transform values, and the next line then zeroes the
        // position.
        visual.transform.SetParent(transform, false);
        visual.transform.localPosition = Vector2.zero;
    }

    public void DetachVisual() {
        if(visual != null) {
            visual.transform.parent = null;
            visual = null;
        }
    }

    public virtual void OnTap() {
        
    }

    public abstract void ActivatePlayer();
    public abstract void DeactivatePlayer();
    public abstract void EnterIdleState();
    public abstract void ExitIdleState();
    public abstract void RegisterToEvents();
    public abstract void UnregisterToEvents();
    #endregion
}
