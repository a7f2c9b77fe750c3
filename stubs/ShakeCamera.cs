// Stand-in for the camera-shake plug-in script (outside code that can't be had here): shakes its transform for a short time.
using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour
{
    public float shakeIntensity;
    public float shakeTime = 0.3f;
    public bool isShakeRunning;

    public void DoShake()
    {
        if (!isShakeRunning) StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        isShakeRunning = true;
        Vector3 start = transform.localPosition;
        for (float t = 0f; t < shakeTime; t += Time.deltaTime)
        {
            transform.localPosition = start + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeIntensity;
            yield return null;
        }
        transform.localPosition = start;
        isShakeRunning = false;
    }
}
