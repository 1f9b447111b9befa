/*
 * Plays one clip from its start, then replays it from loopStartTime each time it stops, so the
 * opening part plays once and only the tail repeats. The clip's wrap mode must be Once so that
 * IsPlaying turns false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationLoop : MonoBehaviour {

    [Header("Set animation to Once at WrapMode")]
    [SerializeField]
    private Animation anim;
    [SerializeField]
    private string animName;
    [SerializeField]
    private float loopStartTime;

    private bool hasStarted = false;

	public void StartAnim () {
        StopCoroutine("LoopAnim");
        StartCoroutine("LoopAnim");
	}

    IEnumerator LoopAnim() {
        yield return null;

        while (true) {
            if (!anim.IsPlaying(animName) && hasStarted) {
                // For example, with loopStartTime 1.5 every replay skips the first 1.5 seconds.
                anim[animName].time = loopStartTime;
                anim.Play(animName);
            } else if (!anim.IsPlaying(animName) && !hasStarted) {
                anim.Play(animName);
                hasStarted = true;
            }

            yield return null;
        }
    }


    void OnDestroy() {
        StopCoroutine("LoopAnim");
    }
}
