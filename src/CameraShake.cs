/*
 * Jitters a transform around the local position it held when the component was enabled. The shake
 * lasts while shakeDuration is positive or infiniteShake is set, and then the transform snaps back
 * to that position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public Transform camTransform;

    // How long the object should shake for.
    public float shakeDuration;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    /// <summary>
    /// Scales how fast shakeDuration drains. With a value of 2, a one-second shake ends after 0.5
    /// seconds.
    /// </summary>
    public float decreaseFactor = 1.0f;

    public bool infiniteShake = false;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // Captured on every enable, so each shake is centred on the position held at that moment.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0 || infiniteShake)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Clears any negative leftover so the duration rests at zero.
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
