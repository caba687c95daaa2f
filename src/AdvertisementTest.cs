/*
 * An empty MonoBehaviour that only imports the Chartboost and Unity Ads namespaces.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementTest : MonoBehaviour
{
}
