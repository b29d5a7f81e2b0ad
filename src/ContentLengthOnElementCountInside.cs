/*
 * Sets a scroll content RectTransform's height from the child count of another transform, as rows
 * of elementsInOneLine items each elementHight tall, recomputing it every frame after a one-second
 * wait.
 */
using UnityEngine;

public class ContentLengthOnElementCountInside : MonoBehaviour
{
    RectTransform scrollContentObject;
    public int elementsInOneLine = 1;
    public Transform toSeeForChildrenCount;
    public float elementHight;
    float t = 0;

    // Start is called before the first frame update
    void Start()
    {
        scrollContentObject = GetComponent<RectTransform>();
        // Kept at least 1 so the row division in Update never divides by zero.
        elementsInOneLine = Mathf.Clamp(elementsInOneLine, 1, int.MaxValue);
    }

    // Update is called once per frame
    void Update()
    {
        if (t > 1)
        {
            // The division is done in float, so partial rows count as fractions: 7 children at
            // height 100 with 3 per line give 233.3.
            scrollContentObject.sizeDelta = new Vector2(scrollContentObject.sizeDelta.x, toSeeForChildrenCount.childCount * elementHight / elementsInOneLine);
        }
        else
        {
            t += Time.deltaTime;
        }
    }
}
