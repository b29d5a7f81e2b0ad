/*
 * Bundles the currency name, icon, tab and optional shop offers of one event, for EventSwitcher to
 * install.
 */
using UnityEngine;

public class EventPackege : MonoBehaviour
{
    public Elements eventInitialEl;
    public GameObject eventTab;
    public GameObject eventPickaxeShopOffer;
    public GameObject eventPackShopOffer;
    public string eventCurrencyName;
    public GameObject eventCurrencySprite;
}
