/*
 * A scene-wide event hub: Awake stores this instance in a static field that Instance returns,
 * listeners add handlers to the events, and each Send method raises one event. Handlers run
 * synchronously inside the Send call, in the order they were added.
 */
using System;
using UnityEngine;

/// <summary>
/// Carries the game's events between scripts; each event is raised by its own Send method.
/// </summary>
public class EventManager : MonoBehaviour {

    #region EVENTS
    public event Action onGameStarted;
    public event Action onGameEnded;
    public event Action onPlayerDeath;
    public event Action onPlayerJump;
    public event Action onChainHit;
    public event Action onFinishLevel;
    public event Action onUnderpass;
    public event Action<int> onPlayerCoin;
    public event Action<bool> onPlayerPerfect;
    public event Action<bool> onThreePointLimit;
    public event Action<Vector3, Texture> onRimExplode;
    #endregion

    private void Awake() {
        // A later EventManager's Awake overwrites the stored instance. Until an Awake has run,
        // Instance is null, and any call through it throws NullReferenceException.
        _instance = this;
    }

    #region METHODS
    public void SendOnGameStarted() {
        // Raising a field-like event that has no handlers would throw NullReferenceException, so
        // each Send checks for null and does nothing when no one listens.
        if (onGameStarted != null)
            onGameStarted();
    }

    public void SendOnGameEnded() {
        if (onGameEnded != null)
            onGameEnded();
    }

    public void SendOnPlayerDeath() {
        if (onPlayerDeath != null)
            onPlayerDeath();
    }

    public void SendOnPlayerJumpEvent() {
        if (onPlayerJump != null)
            onPlayerJump();
    }

    public void SendOnChainHit() {
        if (onChainHit != null)
            onChainHit();
    }

    public void SendOnFinishLevel() {
        if (onFinishLevel != null)
            onFinishLevel();
    }

    public void SendUnderpassEvent() {
        if (onUnderpass != null)
            onUnderpass();
    }

    public void SendPlayerCoinEvent(int _coins) {
        if (onPlayerCoin != null)
            onPlayerCoin(_coins);
    }

    public void SendPlayerPerfect(bool _isPerfect) {
        if (onPlayerPerfect != null)
            onPlayerPerfect(_isPerfect);
    }

    public void SendOnThreePointLimit(bool _canScore) {
        if (onThreePointLimit != null)
            onThreePointLimit(_canScore);
    }

    public void SendOnRimExplode(Vector3 _position, Texture _texture) {
        if (onRimExplode != null)
            onRimExplode(_position, _texture);
    }
    #endregion

    #region SINGLETON_PATTERN
    private static EventManager _instance;

    public static EventManager Instance {
        get {
            return _instance;
        }
    }
    #endregion
}
