/*
 * Turns a held mouse button or touch into a per-sample drag delta. On the first pressed frame it
 * records a start position. On the next pressed frame it measures the movement from that start,
 * clamps it to ±15 on each axis and resets, so a new sample is taken every two frames. Releasing
 * the button zeroes every position and delta.
 */
using UnityEngine;
public class Touchpad : MonoBehaviour 
{
    public float xDelta, yDelta;
    [SerializeField] float x1;
    float x2;
    float y1, y2;
    float deadZone = 0;
    [SerializeField] float t;

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // t is 0 after a reset, so this branch records the start point. Adding the frame time
            // lifts t above the threshold, so the next pressed frame computes the delta.
            if (t < 0.0001f)
            {
                t += Time.deltaTime;
                x1 = Input.mousePosition.x;
                y1 = Input.mousePosition.y;
            }
            else
            {
                x2 = Input.mousePosition.x;
                y2 = Input.mousePosition.y;
                xDelta = x2 - x1;
                yDelta = y2 - y1;
                // A 40-pixel move reports 15, and a -40 move reports -15.
                xDelta = Mathf.Clamp(xDelta, -15f, 15f);
                yDelta = Mathf.Clamp(yDelta, -15f, 15f);
                Debug.Log("xDelta: " + xDelta);
                t = 0f;
            }
        }
        else
        {
            Zero();
        }

        if (DiffIsLess(x1, y1, x2, y2, deadZone))
        {
            Zero();
        }
    }

    void Zero()
    {
        t = 0;
        xDelta = 0;
        x1 = 0;
        x2 = 0;
        yDelta = 0;
        y1 = 0;
        y2 = 0;
    }

    /// <summary>
    /// Returns true only when both the x gap and the z gap are strictly below diff. For example, x
    /// values 10 and 13 with diff 5 give a gap of 3, which counts as less.
    /// </summary>
    bool DiffIsLess(float x, float z, float x2, float z2, float diff)
    {
        bool isLessX;
        bool isLessZ;
        if (x > x2)
        {
            if (x - x2 < diff)
            {
                isLessX = true;
            }
            else
            {
                isLessX = false;
            }
        }
        else if (x2 - x < diff)
        {
            isLessX = true;
        }
        else
        {
            isLessX = false;
        }
        if (z > z2)
        {
            if (z - z2 < diff)
            {
                isLessZ = true;
            }
            else
            {
                isLessZ = false;
            }
        }
        else if (z2 - z < diff)
        {
            isLessZ = true;
        }
        else
        {
            isLessZ = false;
        }
        if (isLessX && isLessZ)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
