/*
 * Moves the camera vertically after a Rigidbody2D target whenever it goes beyond either border
 * transform. A percentage ramps up while the target is outside the band and down while inside, and
 * animCurve turns it into the share of the overshoot applied each frame. Awake sets orthographic
 * size by screen shape. StartBlur and StopBlur ramp BlurOptimized.blurSize in coroutines that
 * share currentTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraFollow2D : MonoBehaviour
{

    [SerializeField]
    public Transform upperBorder;

    [SerializeField]
    public Transform lowwerBorder;

    [SerializeField]
    AnimationCurve animCurve;

    [SerializeField]
    float iPhoeneXOrtho = 13f;

    Rigidbody2D target;

    float currentPercentage;

    public float percentageIncrease = 0.1f;

    float nextYPosition;

    BlurOptimized blur;

    float currentTime;

    [SerializeField]
    float blurStartTime;

    [SerializeField]
    float blurCloseTime;

    [SerializeField, Range(0, 10)]
    float blurMaxValue;

    [SerializeField]
    List<GameObject> gradientLayers;

    void Awake()
    {
        nextYPosition = transform.position.y;
        blur = GetComponent<BlurOptimized>();
        float currentAspect = (float)Screen.width / (float)Screen.height;
        // Aspects from 0.47 to 0.51 get size 12; 1080 by 2160 gives 0.5.
        if (currentAspect >= 0.47f && currentAspect <= 0.51f)
        {
            GetComponent<Camera>().orthographicSize = 12f;
        }

        // One exact resolution overrides with iPhoeneXOrtho, whose aspect falls outside the range
        // above.
        if (Screen.height == 2436 && Screen.width == 1125)
        {
            GetComponent<Camera>().orthographicSize = iPhoeneXOrtho;
        }
    }

    void LateUpdate()
    {

        if (target != null)
        {
            if (target.transform.position.y >= upperBorder.position.y)
            {
                // Grows by percentageIncrease per frame up to 1; at 0.1 it takes ten frames to
                // reach full speed.
                currentPercentage = Mathf.Min(1f, percentageIncrease + currentPercentage);
                // The overshoot past the border drives the move: 1 unit above with a curve value
                // of 0.5 moves the camera up 0.5 this frame.
                nextYPosition = target.transform.position.y - upperBorder.position.y;
            }
            else if (target.transform.position.y <= lowwerBorder.position.y)
            {
                currentPercentage = Mathf.Min(1f, percentageIncrease + currentPercentage);
                nextYPosition = target.transform.position.y - lowwerBorder.position.y;

            }
            else if (currentPercentage != 0)
            {
                // Back inside the band the last overshoot keeps applying while the percentage
                // decays, so the camera eases to a stop.
                currentPercentage = Mathf.Max(currentPercentage - percentageIncrease, 0);
            }
            transform.position = new Vector3(transform.position.x, transform.position.y + (nextYPosition * animCurve.Evaluate(currentPercentage)), transform.position.z);
        }

    }

    /// <summary>
    /// LateUpdate follows only while a target is set; DetachTarget stops following and resets
    /// position.
    /// </summary>
    public void AttachTarget(Rigidbody2D _newTarget, Vector3 _cameraStartPos)
    {
        target = _newTarget;
        transform.position = _cameraStartPos;

    }

    public void DetachTarget(Vector3 _cameraStartPos)
    {

        target = null;
        transform.position = _cameraStartPos;
    }

    public void StartBlur()
    {
        blur.enabled = true;

        currentTime = 0;
        // Both name-started coroutines are stopped so only one ramp runs on the shared
        // currentTime.
        StopCoroutine("StopBlurCoroutine");
        StopCoroutine("StartBlurCoroutine");
        StartCoroutine("StartBlurCoroutine");
    }

    public void StopBlur()
    {
        currentTime = 0;
        StopCoroutine("StartBlurCoroutine");
        StopCoroutine("StopBlurCoroutine");
        StartCoroutine("StopBlurCoroutine");
    }



    IEnumerator StartBlurCoroutine()
    {

        while (currentTime < blurStartTime)
        {
            currentTime += Time.deltaTime;

            // Lerp clamps t to 0..1, so blurSize reaches blurMaxValue after blurStartTime.
            blur.blurSize = Mathf.Lerp(0f, blurMaxValue, currentTime / blurStartTime);

            yield return null;
        }

        if (currentTime >= blurStartTime)
        {
            currentTime = blurStartTime;
        }


    }

    IEnumerator StopBlurCoroutine()
    {
        while (currentTime < blurCloseTime)
        {
            currentTime += Time.deltaTime;

            // The fade out always starts from blurMaxValue, not from the current blurSize.
            blur.blurSize = Mathf.Lerp(blurMaxValue, 0f, currentTime / blurCloseTime);

            yield return null;
        }

        if (currentTime >= blurCloseTime)
        {
            currentTime = blurCloseTime;
        }
        // Blur is switched off only after the ramp reaches zero.
        blur.enabled = false;

    }
}
