/*
 * Logs and records the last object whose trigger this collider entered.
 */
using UnityEngine;

public class PlayerCollisionDetect : MonoBehaviour
{
    public GameObject collidedWith;
    public void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.transform.gameObject);
        collidedWith = col.transform.gameObject;
    }
}
