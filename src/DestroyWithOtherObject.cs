/*
 * Destroys its own object once the linked object is gone. It waits a little over a second before
 * checking, so a link assigned right after spawning is in place by then.
 */
using UnityEngine;

public class DestroyWithOtherObject : MonoBehaviour
{
    public GameObject obj;
    float t;
    
    void Update()
    {
        if (t > 1)
        {
            if (obj == null)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            t += Time.deltaTime;
        }
    }
}
