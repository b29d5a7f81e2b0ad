/*
 * Turns this object every frame so its forward axis points at the object named Body, found once in
 * Start.
 */
using UnityEngine;

public class RotateToPlayer : MonoBehaviour
{
    private Transform player;

    private void Start()
    {
        player = GameObject.Find("Body").transform;
    }

    private void Update()
    {
        transform.rotation = Quaternion.LookRotation(player.transform.position - transform.position);
    }
}
