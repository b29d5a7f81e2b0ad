/*
 * An empty component with no members that imports the mobile ads API.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class BannerAd : MonoBehaviour
{
}
