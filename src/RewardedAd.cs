/*
 * Declares a component class with no fields or behaviour.
 */
using UnityEngine;

public class RewardedAd : MonoBehaviour
{
}
