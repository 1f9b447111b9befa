/*
 * Flash shows the image in currentColor, then Update fades its alpha to zero over duration seconds
 * and turns the object off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFlash : MonoBehaviour
{
    [SerializeField]
    Image cameraFlash;
    public float duration = 1f;
    float endTime;
    float t;
    public Color currentColor;

    public void Flash()
    {
        gameObject.SetActive(true);
        endTime = Time.time + duration;
        duration = endTime - Time.time;
        cameraFlash.color = currentColor;
        t = 0;
    }

    void Update()
    {
        // t grows by one over duration seconds, ending the fade.
        t += Time.deltaTime / duration;

        cameraFlash.color = new Color(currentColor.r, currentColor.g, currentColor.b, Mathf.Lerp(currentColor.a, 0f, t));

        if (Time.time >= endTime)
        {
            gameObject.SetActive(false);
        }
    }

}
