/*
 * Controls a group of Animations, skipping null entries. StartAnim plays them on its first call
 * and afterwards resumes them by setting every state's speed to 1. StopAnim freezes them at speed
 * 0. OnWakeUp plays them once and then destroys this GameObject.
 */
using UnityEngine;

public class AnimationWakeUp : MonoBehaviour {

    public Animation[] ObjectsToAnimate;

    private bool animStarted = false;

    // Use this for initialization
    public void OnWakeUp() {
        for (int i = 0; i < ObjectsToAnimate.Length; i++) {
            if(ObjectsToAnimate[i] != null) {
                ObjectsToAnimate[i].Play();
            }
        }

        // Destroys the whole GameObject this component is on, not only the component.
        Destroy(gameObject);
    }

    public void StartAnim() {
        // Only the first call plays the clips; later calls only restore speed, so the clips resume
        // where StopAnim froze them.
        if (!animStarted)
            PlayAnim();

        for (int i = 0; i < ObjectsToAnimate.Length; i++) {
            if (ObjectsToAnimate[i] != null)
                foreach (AnimationState state in ObjectsToAnimate[i])
                    state.speed = 1;
        }
    }

    private void PlayAnim() {
        for (int i = 0; i < ObjectsToAnimate.Length; i++) {
            if (ObjectsToAnimate[i] != null) {
                ObjectsToAnimate[i].Play();
            }
        }

        animStarted = true;
    } 

    public void StopAnim() {
        for (int i = 0; i < ObjectsToAnimate.Length; i++) {
            if (ObjectsToAnimate[i] != null)
                foreach (AnimationState state in ObjectsToAnimate[i])
                    state.speed = 0;
        }
    }
}
