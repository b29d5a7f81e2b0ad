/*
 * Picks one event by the current day and installs it. It puts the event's element set into the
 * generator and points the player's event currency at it. It then spawns the currency icon, any
 * shop offers and the tab.
 */
using UnityEngine;

public class EventSwitcher : MonoBehaviour
{
    public DateTimeManager dateTime;
    public General general;
    public PlayerLook player;
    public Transform shopContent;
    public PrefToText currencyDisplay;
    public Transform currencyDisplayIconParent;
    public EventPackege[] allEvents;
    void Start()
    {
        // Reads dateTime.day, which is 0 until DateTimeManager's Start has run.
        SetEvent(GetYearlyEvent());
    }

    int GetYearlyEvent()
    {
        // Cycles through the events one per day. With 3 events, day 19000 gives 19000 % 3 = 1. An
        // empty array makes the modulo throw.
        return Mathf.Abs(dateTime.day % allEvents.Length);
    }

    public void SetEvent(int eventIndex)
    {
        // Slot 5 of the generator's zone sets becomes this event's elements, so zone 5 spawns
        // event pieces.
        general.el[5] = allEvents[eventIndex].eventInitialEl;
        player.eventPointName = allEvents[eventIndex].eventCurrencyName;
        player.EventPointsIcon = allEvents[eventIndex].eventCurrencySprite;

        Instantiate(allEvents[eventIndex].eventCurrencySprite, currencyDisplayIconParent);
        currencyDisplay.pref = allEvents[eventIndex].eventCurrencyName;
        if (allEvents[eventIndex].eventPickaxeShopOffer != null) {
            Instantiate(allEvents[eventIndex].eventPickaxeShopOffer, shopContent);
        }
        if (allEvents[eventIndex].eventPackShopOffer != null)
        {
            Instantiate(allEvents[eventIndex].eventPackShopOffer, shopContent);
        }
        Instantiate(allEvents[eventIndex].eventTab, transform);
    }
}
