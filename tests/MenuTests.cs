/*
 * Tests the menu side of the game scene: daily quests, quest trackers, shop offers and purchases,
 * the PreffSet reward rule, loot-box packs, pickaxe cards and the day's event. Most tests start
 * from Play.Sample, which reloads SampleScene and can pin the day. They then call components
 * directly and read results back from PlayerPrefs and UI objects. Between reloads, state survives
 * only through PlayerPrefs, so passing false to Sample keeps earlier progress for same-day or
 * next-day checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Orders by prefName rather than by spawn order, so two loads of the same day compare equal as
    /// lists.
    /// </summary>
    static List<string> Quests()
    {
        return Object.FindObjectsOfType<Quest>().OrderBy(q => q.prefName).Select(q => q.name).ToList();
    }

    /// <summary>
    /// Instantiates a chosen shop prefab directly under the content origin, bypassing the daily
    /// pick, so a test can buy any offer. One frame runs before the item is returned, and
    /// assertions read it after that frame.
    /// </summary>
    static ShopItem Offer(int index)
    {
        ShopGenerator shop = Play.Find<ShopGenerator>();
        ShopItem item = Object.Instantiate(shop.AllShopItems[index], shop.ShopContenetOrigin).GetComponent<ShopItem>();
        Host.Frame();
        return item;
    }

    [Fact]
    public void ThreeDistinctQuestsADaySameAllDayResetOnANewDay()
    {
        // Pinning day 20 fixes the daily draw; the assertion requires three names with no
        // duplicates.
        Play.Sample(day: 20);
        List<string> quests = Quests();
        Assert.Equal(3, quests.Distinct().Count());
        Quest first = Object.FindObjectsOfType<Quest>().First(q => q.prefName == "quest1");
        first.countable = true;
        first.AddProgress(first.maxProgress);
        Host.Frame();
        Assert.Equal(first.maxProgress.ToString(), first.progressText.text);
        // Full progress shows as bar width 100; at 5 of 20, the card test further down expects 25.
        Assert.Equal(100, first.progressBar.bar.sizeDelta.x);
        Assert.True(first.RewardUnlockedObject[0].activeSelf);
        first.Claim();
        Host.Frame();
        Assert.True(first.RewardClaimedObject[0].activeSelf);

        // Reloading the same day without wiping prefs must give the identical quest list and keep
        // the completed flag.
        Play.Sample(false, 20);
        Assert.Equal(quests, Quests());
        Assert.Equal(1, PlayerPrefs.GetInt("quest1 completed"));

        // A new day resets both the progress key and the completed key to 0 and records 21 under
        // "prevDay".
        Play.Sample(false, 21);
        Assert.Equal(0, PlayerPrefs.GetInt("quest1"));
        Assert.Equal(0, PlayerPrefs.GetInt("quest1 completed"));
        Assert.Equal(21, PlayerPrefs.GetInt("prevDay"));
    }

    [Fact]
    public void TrackersCountTheirEventsAndConditionsGateThem()
    {
        PlayerLook player = Play.Sample();
        QuestGenerator generator = Play.Find<QuestGenerator>();
        // Every quest prefab is spawned, not just the day's three, so each tracker can be checked
        // against the same events; prefName and player are assigned by hand here.
        Dictionary<string, Quest> quests = generator.QuestObject.ToDictionary(prefab => prefab.name, prefab =>
        {
            Quest quest = Object.Instantiate(prefab, generator.QuestOrigin).GetComponent<Quest>();
            quest.prefName = prefab.name;
            quest.player = player;
            return quest;
        });
        Host.Frame();
        GameObject stalactite = new GameObject("Stalactite");
        GameObject rock = new GameObject("Rock");
        GameObject crystal = new GameObject("Crystal");
        // Events fired: 3 close calls on a stalactite and 1 on a rock, 2 touches each on rock and
        // crystal, and one crash at depth 60.7. The expected counts below follow from these, e.g.
        // the 60.7 crash is counted as 60 by QuestDepthDeposit.
        for (int i = 0; i < 3; i++)
        {
            player.closeCallObject.Invoke(stalactite);
        }
        player.closeCallObject.Invoke(rock);
        player.touchedObject.Invoke(rock);
        player.touchedObject.Invoke(rock);
        player.touchedObject.Invoke(crystal);
        player.touchedObject.Invoke(crystal);
        player.depthWhenCrashed.Invoke(60.7f);
        // Set before the frame: a nonzero depthAfterCrystal yields one QuestNoCrystals count and
        // is reset to 0, and zone 3 counts one visit.
        player.depthAfterCrystal = 31;
        player.generalGenerator.zoneNow = 3;
        Host.Frame();
        Assert.Equal(1, quests["QuestCloseCall"].currentProgress);
        Assert.Equal(3, quests["QuestCloseCallDeposit"].currentProgress);
        Assert.Equal(1, quests["QuestCrash"].currentProgress);
        Assert.Equal(2, quests["QuestCrashDeposit"].currentProgress);
        Assert.Equal(60, quests["QuestDepthDeposit"].currentProgress);
        Assert.Equal(1, quests["QuestDepthInOneDive"].currentProgress);
        Assert.Equal(1, quests["QuestNoCrystals"].currentProgress);
        Assert.Equal(0, player.depthAfterCrystal);
        Assert.Equal(1, quests["QuestVisitZone"].currentProgress);
        // The minecart and both condition quests must stay at 0 while their conditions are unmet.
        Assert.Equal(0, quests["QuestMinecart"].currentProgress);
        Assert.Equal(0, quests["QuestConditionPickaxe"].currentProgress);
        Assert.Equal(0, quests["QuestConditionZone"].currentProgress);

        // Pick 1 and zone 2 make the conditions hold. After the frame, one crystal touch counts
        // the pickaxe quest, and a crash at 10 adds 10 to the zone quest. Progress is also written
        // to PlayerPrefs under the quest's name.
        PlayerPrefs.SetInt("Pick", 1);
        player.generalGenerator.zoneNow = 2;
        Host.Frame();
        player.touchedObject.Invoke(crystal);
        player.depthWhenCrashed.Invoke(10);
        Assert.Equal(1, quests["QuestConditionPickaxe"].currentProgress);
        Assert.Equal(10, quests["QuestConditionZone"].currentProgress);
        Assert.Equal(1, PlayerPrefs.GetInt("QuestConditionPickaxe"));
    }

    [Fact]
    public void TwoDistinctShopOffersADaySameAllDay()
    {
        // Day 9 yields two distinct offers, and a same-day reload must rebuild them in the same
        // child order.
        Play.Sample(day: 9);
        ShopGenerator shop = Play.Find<ShopGenerator>();
        List<string> offers = Play.Children(shop.ShopContenetOrigin).Select(t => t.name).ToList();
        Assert.Equal(2, offers.Distinct().Count());
        Play.Sample(false, 9);
        Assert.Equal(offers, Play.Children(Play.Find<ShopGenerator>().ShopContenetOrigin).Select(t => t.name));
    }

    [Fact]
    public void ShopTakesThePriceGrantsTheRewardAndDeniesWhenShort()
    {
        Play.Sample();
        // With 100 crystal against a price of 150, Buy is denied and no cards are granted.
        PlayerPrefs.SetInt("crystal", 100);
        ShopItem cards = Offer(1);
        Assert.Equal("150", cards.price.text);
        Assert.True(cards.payButton.activeSelf);
        cards.Buy();
        Assert.Equal("denied", cards.thisAnim.state);
        Assert.Equal(0, PlayerPrefs.GetInt("Card1"));

        // With 400, one buy grants 10 Card1 and charges 150: 400 - 150 = 250.
        PlayerPrefs.SetInt("crystal", 400);
        cards.Buy();
        Assert.Equal(10, PlayerPrefs.GetInt("Card1"));
        Assert.Equal(250, PlayerPrefs.GetInt("crystal"));
        Assert.True(cards.buy.isPlaying);

        // The free offer adds 20 crystal: 250 → 270.
        ShopItem free = Offer(3);
        Assert.Equal("Free", free.price.text);
        free.Buy();
        Assert.Equal(270, PlayerPrefs.GetInt("crystal"));

        // An ad offer shows only the watch-ad button; Buy alone changes nothing, and AdWatched
        // grants 100: 270 → 370.
        ShopItem ad = Offer(0);
        Assert.True(ad.watchAddButon.activeSelf);
        Assert.False(ad.payButton.activeSelf);
        ad.Buy();
        Assert.Equal(270, PlayerPrefs.GetInt("crystal"));
        ad.AdWatched();
        Assert.Equal(370, PlayerPrefs.GetInt("crystal"));

        // The pack charges 200 (370 → 170) and opens the pack scene with a Lootbox. A second Buy
        // is denied and leaves 170.
        ShopItem pack = Offer(4);
        pack.Buy();
        Assert.Equal(170, PlayerPrefs.GetInt("crystal"));
        Assert.True(Play.Find<LootBoxMenu>().packScene.activeSelf);
        Assert.NotNull(Play.Find<Lootbox>());
        pack.Buy();
        Assert.Equal("denied", pack.thisAnim.state);
        Assert.Equal(170, PlayerPrefs.GetInt("crystal"));
    }

    [Fact]
    public void ShopOffersSellOutByBuysOrByProductAmount()
    {
        Play.Sample();
        PlayerPrefs.SetInt("crystal", 10000);
        // The cards offer is still available after two buys and sells out on the third, which also
        // hides the pay button.
        ShopItem cards = Offer(1);
        cards.Buy();
        cards.Buy();
        Assert.False(cards.soldOutPanel.activeSelf);
        cards.Buy();
        Assert.True(cards.soldOutPanel.activeSelf);
        Assert.False(cards.payButton.activeSelf);

        // The free offer sells out after a single take.
        ShopItem free = Offer(3);
        Assert.False(free.soldOutPanel.activeSelf);
        free.Buy();
        Assert.True(free.soldOutPanel.activeSelf);

        // Two buys bring Card2 to 50 and sell the offer out. A new instance of the same offer is
        // sold out too, so the sold-out state outlives the instance.
        ShopItem capped = Offer(2);
        capped.Buy();
        Assert.False(capped.soldOutPanel.activeSelf);
        capped.Buy();
        Assert.Equal(50, PlayerPrefs.GetInt("Card2"));
        Assert.True(capped.soldOutPanel.activeSelf);
        Assert.True(Offer(2).soldOutPanel.activeSelf);

        // Fresh prefs, with the product cap lowered on the prefab so new instances inherit it.
        // Offer 1 must still sell out on the third buy, both on the bought instance and on a new
        // one.
        Play.Sample();
        PlayerPrefs.SetInt("crystal", 10000);
        Play.Find<ShopGenerator>().AllShopItems[1].GetComponent<ShopItem>().maxAmountOfthisProduct = 10;
        ShopItem both = Offer(1);
        Assert.NotEqual("granted", both.thisAnim.state);
        both.Buy();
        both.Buy();
        Assert.False(Offer(1).soldOutPanel.activeSelf);
        both.Buy();
        Assert.True(both.soldOutPanel.activeSelf);
        Assert.True(Offer(1).soldOutPanel.activeSelf);
    }

    [Fact]
    public void PreffSetChecksEveryConditionAndTakesThePriceAfterTheGrant()
    {
        // Conditions here are gold with 100 and level with 3. Gold 150 passes but level is unset,
        // so Set returns false and plays "denied".
        PlayerPrefs.DeleteAll();
        PreffSet set = new GameObject("Set").AddComponent<PreffSet>();
        set.anim = set.gameObject.AddComponent<Animator>();
        set.preffName = new[] { "reward" };
        set.value = 2;
        set.conditional = true;
        set.conditionPreffName = new[] { "gold", "level" };
        set.conditionValue = new[] { 100, 3 };
        set.removeConditionValue = true;
        PlayerPrefs.SetInt("gold", 150);
        Assert.False(set.Set());
        Assert.Equal("denied", set.anim.state);

        // Once level is 3, both pass: reward gains 2, and removeConditionValue subtracts each
        // condition value, giving gold 150 - 100 = 50 and level 3 - 3 = 0.
        PlayerPrefs.SetInt("level", 3);
        Assert.True(set.Set());
        Assert.Equal("granted", set.anim.state);
        Assert.Equal(2, PlayerPrefs.GetInt("reward"));
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("level"));

        // With no conditions and maxValue 4, Set returns false and reward stays 2.
        set.conditionPreffName = new string[0];
        set.maxValue = 4;
        Assert.False(set.Set());
        Assert.Equal(2, PlayerPrefs.GetInt("reward"));
        // With value -2 and maxValue 0, VoidSet leaves reward at 2, while Set takes it to 0.
        set.maxValue = 0;
        set.value = -2;
        set.VoidSet();
        Assert.Equal(2, PlayerPrefs.GetInt("reward"));
        Assert.True(set.Set());
        Assert.Equal(0, PlayerPrefs.GetInt("reward"));

        // SetValue makes Set overwrite the pref with 7 instead of adding.
        set.SetValue = true;
        set.value = 7;
        set.Set();
        Assert.Equal(7, PlayerPrefs.GetInt("reward"));
    }

    [Fact]
    public void PackDropsOneIncompleteCardOnEachSpawnPointThenGoesBack()
    {
        PlayerLook player = Play.Sample();
        // Card1 at 20 counts as complete (bar 100 in the card test), so the pack must never drop
        // it.
        PlayerPrefs.SetInt("Card1", 20);
        LootBoxMenu menu = Play.Find<LootBoxMenu>();
        menu.GoToPackScene(0);
        Assert.False(menu.commonScene.activeSelf);
        Assert.False(player.audio[0].isPlaying);
        Lootbox pack = Play.Find<Lootbox>();
        bool drawn = false;
        pack.animationDrawCards.AddListener(() => drawn = true);
        pack.Drop();
        // Thirty frames let the drop play out before the spawn points are read.
        Host.Frames(30);
        Assert.Equal("Open", pack.packAnim.state);
        Assert.False(pack.openButton.activeSelf);
        int total = 0;
        for (int i = 0; i < pack.spawnpoints.Length; i++)
        {
            PickaxeCard card = pack.spawnpoints[i].GetComponentInChildren<PickaxeCard>();
            Assert.NotEqual("Card1", card.preffName);
            Assert.False(card.GetComponentInChildren<UnityEngine.UI.Button>().enabled);
            Assert.Equal("popUp", pack.anim[i].state);
            // Each amount label reads like "+N"; the summed N must equal Card0 + Card2, since
            // prefs started empty apart from Card1.
            total += int.Parse(pack.amounts[i].text.TrimStart('+'));
        }
        Assert.Equal(total, PlayerPrefs.GetInt("Card0") + PlayerPrefs.GetInt("Card2"));
        pack.DoOnDrawCards();
        Assert.True(drawn);

        pack.Collect();
        Host.Frame();
        Assert.True(menu.commonScene.activeSelf);
        Assert.False(menu.packScene.activeSelf);
        Assert.True(player.audio[0].isPlaying);
        // Uses == null because Unity's overloaded equality treats a destroyed object as null.
        Assert.True(pack == null);
    }

    [Fact]
    public void EveryIncompleteCardDropsOverManyPacks()
    {
        Play.Sample();
        LootBoxMenu menu = Play.Find<LootBoxMenu>();
        HashSet<string> dropped = new HashSet<string>();
        // Twenty packs, with Card1 kept full and Card2 reset to 0 each round, so only Card0 and
        // Card2 stay eligible. Their union must be exactly those two.
        for (int n = 0; n < 20; n++)
        {
            PlayerPrefs.SetInt("Card1", 20);
            PlayerPrefs.SetInt("Card2", 0);
            menu.GoToPackScene(0);
            Lootbox pack = Play.Find<Lootbox>();
            pack.Drop();
            Host.Frames(30);
            foreach (Transform point in pack.spawnpoints)
            {
                dropped.Add(point.GetComponentInChildren<PickaxeCard>().preffName);
            }
            pack.Collect();
            Host.Frame();
        }
        Assert.Equal(new[] { "Card0", "Card2" }, dropped.OrderBy(c => c));
    }

    [Fact]
    public void CardsShowProgressSelectOnlyWhenOwnedAndSwapThePickaxe()
    {
        PlayerLook player = Play.Sample();
        PickaxeCard gold = Play.Children(GameObject.Find("Collection").transform).Select(t => t.GetComponent<PickaxeCard>()).First(c => c.pickId == 1);
        Transform model = GameObject.Find("PickModel").transform;
        Assert.Equal("IronPick(Clone)", model.GetChild(0).name);
        // With 5 of 20 cards, the card shows unowned, the bar is 25 wide, the label reads "5", and
        // selecting fails, leaving Pick at 0.
        PlayerPrefs.SetInt("Card1", 5);
        Host.Frame();
        Assert.False(gold.ShowWhenObtained.activeSelf);
        Assert.True(gold.HideWhenObtained.activeSelf);
        Assert.Equal(25, gold.ptpb.bar.sizeDelta.x);
        Assert.Equal("5", gold.ptt.GetComponent<TMPro.TMP_Text>().text);
        Assert.False(gold.ps.Set());
        Assert.Equal(0, PlayerPrefs.GetInt("Pick"));

        // At 20 the card is owned and selecting it sets Pick to 1. After two frames the pick model
        // holds a single child, GoldPick, replacing IronPick.
        PlayerPrefs.SetInt("Card1", 20);
        Host.Frame();
        Assert.True(gold.ShowWhenObtained.activeSelf);
        Assert.Equal(100, gold.ptpb.bar.sizeDelta.x);
        Assert.True(gold.ps.Set());
        Host.Frames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("Pick"));
        Assert.True(gold.transform.Find("Selected").gameObject.activeSelf);
        Assert.Equal(1, model.childCount);
        Assert.Equal("GoldPick(Clone)", model.GetChild(0).name);
    }

    [Fact]
    public void TheDaysEventInstallsItsZoneCurrencyOffersAndTab()
    {
        // Day 8 installs allEvents[0]: its initial element in slot 5, its currency name and icon,
        // its shop pick and its tab.
        PlayerLook player = Play.Sample(day: 8);
        EventSwitcher events = Play.Find<EventSwitcher>();
        Assert.Same(events.allEvents[0].eventInitialEl, player.generalGenerator.el[5]);
        Assert.Equal("Pumpkins", player.eventPointName);
        Assert.Same(events.allEvents[0].eventCurrencySprite, player.EventPointsIcon);
        Assert.Equal("Pumpkins", events.currencyDisplay.pref);
        Assert.Equal("PumpkinsIcon(Clone)", events.currencyDisplayIconParent.GetChild(0).name);
        Assert.NotNull(events.shopContent.Find("Pumpkin pick(Clone)"));
        Assert.NotNull(events.transform.Find("PumpkinsTab(Clone)"));

        // Day 9 switches to Snowflakes, and the Pumpkin pick is gone from the event shop.
        player = Play.Sample(day: 9);
        events = Play.Find<EventSwitcher>();
        Assert.Equal("Snowflakes", player.eventPointName);
        Assert.Null(events.shopContent.Find("Pumpkin pick(Clone)"));
        Assert.NotNull(events.transform.Find("SnowflakesTab(Clone)"));
    }
}
