/*
 * Base for menu pages that drives the panel's Animation by clip order: the first clip plays on
 * Show, the second on Hide, and the third plays as idle once the show clip ends. Clip names are
 * gathered once in Awake, so that order fixes each clip's role. inAnimation stays true while a
 * show or hide clip runs. Hide takes a callback that runs once the page has finished hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractMenuPage : MonoBehaviour {

    [SerializeField]
    public Animation panelAnimation;
    [SerializeField]
    protected GameObject container;
    private List<string> animationsName = new List<string>();
    public delegate void OnHideAnimationEnd();
    [HideInInspector]
    public bool inAnimation;

    protected virtual void Awake() {

        if(panelAnimation != null) {
            // Enumerating an Animation yields its AnimationStates, and the order they come in
            // decides which index counts as show, hide and idle.
            foreach (AnimationState state in panelAnimation) {
                animationsName.Add(state.name);
            }
        }
    }

    public virtual void Show() {

        container.SetActive(true);

        if (panelAnimation != null) {
            if (animationsName.Count > 0) {
                panelAnimation.Stop();
                panelAnimation.Play(animationsName[0]);
                inAnimation = true;
                // Started by name so that Hide can stop it with StopCoroutine using the same
                // string.
                StartCoroutine("playIdleCoroutine");
            }
        }
    }

    public virtual void Hide(OnHideAnimationEnd _hide) {

        // Without a second clip the page hides at once, and the callback runs before Hide returns.
        if (panelAnimation != null && animationsName.Count > 1) {
            panelAnimation.Stop();
            panelAnimation.Play(animationsName[1]);
            inAnimation = true;
            StopCoroutine("playIdleCoroutine");
            StartCoroutine(HideContent(_hide));
        } else {
            container.SetActive(false);

            if (_hide != null)
                _hide();
        }
    }

    public void PlayIdle() {
        if (panelAnimation != null) {
            if (animationsName.Count > 2) {
                panelAnimation.Play(animationsName[2]);
            }
        }
    }

    IEnumerator playIdleCoroutine() {
        if (panelAnimation != null) {
            if (animationsName.Count > 2) {
                while (panelAnimation.isPlaying) {
                    yield return new WaitForEndOfFrame();
                }

                inAnimation = false;
                PlayIdle();
            } else {
                inAnimation = false;
                yield return null;
            }
        } else {
            inAnimation = false;
            yield return null;
        }
    }

    IEnumerator HideContent(OnHideAnimationEnd _hide) {

        while (panelAnimation.isPlaying) {
            yield return new WaitForEndOfFrame();
        }

        // The callback runs before the container is deactivated.
        inAnimation = false;

        if (_hide != null)
            _hide();

        container.SetActive(false);
    }

}
