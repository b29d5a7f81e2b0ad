/*
 * Builds each scene in code for Host. Register maps the names "Loading", "SampleScene" and "Trade"
 * to builder methods. Each builder creates the game objects, adds the game's components and fills
 * the fields that a scene file would hold. Helpers below create plain or UI children, text labels,
 * show/hide panels, Elements pools and prefab-based chunks, crystals, quests, cards, packs, shop
 * offers and events, so the builders read as a list of wiring. Objects from Host.Prefab serve as
 * templates; for example, the crystal chunk is cloned once to become the map's first chunk. Set
 * writes private fields through reflection.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes built in code, as the scene files hold them: objects, components and the
/// references set in the inspector. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Crystals, obstacles and the wall go on this layer. player.canBeHitBy is 1 &lt;&lt; 8 = 256,
    /// a mask that selects only this layer.
    /// </summary>
    public const int HitLayer = 8;

    public static void Register()
    {
        // These names must match the strings passed to Host.LoadScene and to
        // TransferFromLoadScene.SceneName.
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("SampleScene", SampleScene);
        Host.RegisterScene("Trade", TradeScene);
    }

    static void Loading()
    {
        GameObject canvas = UI("Canvas", null);
        // The handler's animator sits on its own LoadScreen object, and Program reads its state
        // after the first frame.
        LoadScreenHandler handler = UI("LoadScreen", canvas.transform).AddComponent<LoadScreenHandler>();
        handler.loadScreenAnim = handler.gameObject.AddComponent<Animator>();
        TransferFromLoadScene transfer = canvas.AddComponent<TransferFromLoadScene>();
        // The transfer component waits 1 and then targets "SampleScene", the name registered
        // above.
        transfer.timeBeforeTransfer = 1;
        transfer.SceneName = "SampleScene";
        // The Version label gets its text from VerToText, and Program prints that text.
        Label("Version", canvas.transform).gameObject.AddComponent<VerToText>();
    }

    static void SampleScene()
    {
        // This one DateTimeManager is shared by the quest generator, the shop and the event
        // switcher.
        DateTimeManager dateTime = new GameObject("DateTime").AddComponent<DateTimeManager>();
        GameObject canvas = UI("Canvas", null);
        GameObject menu = UI("Menu", canvas.transform);
        GameObject hud = UI("Hud", canvas.transform);

        GameState gs = new GameObject("GameState").AddComponent<GameState>();
        // The start button is the one panel in the menu that starts shown.
        gs.StartButton = Panel("StartButton", menu.transform, true);
        Child("ItemPickupFlash", gs.transform).AddComponent<Animator>();

        // The player: a rig with the start animation, the body that steers, the hand with the pick.
        GameObject rig = new GameObject("Player");
        rig.AddComponent<Animator>();
        GameObject body = Child("Body", rig.transform);
        PlayerLook player = body.AddComponent<PlayerLook>();
        // player.player is the Body's transform, not the rig's, so steering moves the body inside
        // the animated rig.
        player.player = body.transform;
        player.playerCollider = body.AddComponent<SphereCollider>();
        body.AddComponent<PlayerCollisionDetect>();
        player.body = Child("Model", body.transform).AddComponent<Animator>();
        player.pick = Child("Pick", Child("Hand", body.transform).transform).AddComponent<Animator>();
        GameObject pickBreak = Child("PickBreak", body.transform);
        player.pickBreakParticle = pickBreak.AddComponent<ParticleSystem>();
        // The renderer sits on the same object as the particle system it belongs to.
        pickBreak.AddComponent<ParticleSystemRenderer>();
        player.OutsideLight = new GameObject("OutsideLight").AddComponent<Light>();
        player.MenuUI = new[] { menu };
        player.postProcessVolume = Host.Prefab("PostProcessVolume");
        player.gs = gs;
        player.GeneralAnimator = canvas.AddComponent<Animator>();
        player.depth = Label("Depth", hud.transform);
        player.resourcesThisDiveText = Label("Crystals", hud.transform);
        player.ResourcesMultiplier = Label("Multiplier", hud.transform);
        // Eight audio sources sit under the body. Indices 0 and 1 loop and are listed as music;
        // index 1 is also the pause music below. Only index 0 is started here.
        player.audio = new AudioSource[8];
        for (int i = 0; i < player.audio.Length; i++)
        {
            player.audio[i] = Child("Audio" + i, body.transform).AddComponent<AudioSource>();
        }
        player.audio[0].loop = player.audio[1].loop = true;
        player.audio[0].Play();
        player.musicIndexiInAudio = new[] { 0, 1 };
        player.variableJoystick = UI("Joystick", hud.transform).AddComponent<VariableJoystick>();
        player.tchpd = UI("Touchpad", canvas.transform).AddComponent<Touchpad>();
        player.canMove = true;
        // 1 << 8 = 256 selects only HitLayer.
        player.canBeHitBy = 1 << HitLayer;
        // The same floating crystal prefab is handed to the death screen below.
        player.CrachScreenFloatingCrystal = Host.Prefab("FloatingCrystal", typeof(RectTransform));

        GameObject debugContent = UI("DebugContent", canvas.transform);
        player.gameDebug = debugContent.AddComponent<GameDebug>();
        player.gameDebug.scrollContentObject = (RectTransform)debugContent.transform;
        player.gameDebug.LineDebug = Host.Prefab("DebugLine", typeof(RectTransform));
        // Each debug line cloned from this prefab carries a Text label child.
        Label("Text", player.gameDebug.LineDebug.transform);

        Pause pause = canvas.AddComponent<Pause>();
        pause.player = player;
        pause.onOnPause = Panel("PausePanel", UI("PauseRoot", canvas.transform).transform, false);
        // The animator goes on PauseRoot, the panel's parent, not on the panel itself.
        pause.onOnPause.transform.parent.gameObject.AddComponent<Animator>();
        pause.music = player.audio[1];
        player.pause = pause;

        // The crash screen.
        GameObject crash = UI("CrashScreen", canvas.transform);
        DeathScreen death = crash.AddComponent<DeathScreen>();
        death.player = player;
        player.deathScreen = death;
        // The sound prefab is deactivated, so it only acts as a template.
        death.accureCrystalSound = Host.Prefab("AccureSound").AddComponent<AudioSource>();
        death.accureCrystalSound.gameObject.SetActive(false);
        death.highscore = Child("HighscoreSound", crash.transform).AddComponent<AudioSource>();
        death.highscoreParticles = Child("HighscoreParticles", crash.transform).AddComponent<ParticleSystem>();
        player.CrashScreenHighscoreParticle = death.highscoreParticles;
        death.CrachScreenFloatingCrystal = player.CrachScreenFloatingCrystal;
        // Chained assignments give the death screen and the player the same panel object. The
        // crash button and the continue button below are shared the same way.
        death.HighscoreScreen = player.HighscoreScreen = Panel("HighscoreScreen", crash.transform, false);
        // The crash screen reuses the HUD depth label rather than a copy of it.
        death.depth = player.depth;
        death.CrashScreenDepth = Label("CrashDepth", death.HighscoreScreen.transform);
        death.CrashScreenDepthText = Label("CrashDepthText", death.HighscoreScreen.transform);
        death.CrashScreenResources = Label("CrashCrystals", death.HighscoreScreen.transform);
        UI("FloatingOrigin", death.CrashScreenResources.transform);
        death.CrashScreenEventPoints = Label("EventPoints", Panel("EventPointsPanel", crash.transform, false).transform);
        death.CrashScreenButton = player.CrashScreenButton = Panel("CrashScreenButton", crash.transform, false);
        death.ContinueButton = player.ContinueButton = Panel("ContinueButton", crash.transform, false);

        // ActiveInMenu receives the target and a gameState value: 1 for the HUD, which equals
        // State.Running, and 0 for the title. Its private pl field is set by reflection.
        Switch("HudSwitch", canvas.transform, hud, player, 1);
        Switch("TitleSwitch", canvas.transform, UI("Title", canvas.transform), player, 0);

        // The shaft: the map moves against the player; zones hold the chunks to build from.
        General general = new GameObject("Map").AddComponent<General>();
        general.player = player;
        general.gs = gs;
        player.map = general.transform;
        player.generalGenerator = general;
        // With no chunk given, the holder is a prefab, used below as what SmallSpot can spawn.
        GameObject crystal = CrystalHolder(null, Vector3.zero, "crystal");
        // Each side pool holds one prefab. Side adds DestroyWithOtherObject to it: "Support" for
        // open sides, "Boards" for blocked ones.
        Elements open = Pool("SideOpen", Side("Support"));
        Elements blocked = Pool("SideBlocked", Side("Boards"));
        // There are six zones, each with a depth entry of 40. Every zone pool is filled further
        // down with the same two chunks.
        general.el = new Elements[6];
        general.depthToZones = new float[] { 40, 40, 40, 40, 40, 40 };
        for (int i = 0; i < 6; i++)
        {
            general.el[i] = Pool("Zone" + i);
        }
        // Both chunks are built with el[0] and zoneId 0 as their spawner's zone.
        GameObject crystals = Chunk("CrystalChunk", general.el[0], 0, open, blocked);
        CrystalHolder(crystals.transform, new Vector3(0, 0, 3), "crystal");
        CrystalHolder(crystals.transform, new Vector3(0, 0, 7), "crystal");
        Obstacle("Stalactite", crystals.transform, new Vector3(1.1f, 0, 5));
        SpawnSmall small = Child("SmallSpot", crystals.transform, new Vector3(0, 0, 9)).AddComponent<SpawnSmall>();
        // The spawn list holds a crystal holder and a null entry.
        small.toSpawn = new GameObject[] { crystal, null };
        GameObject rocks = Chunk("RockChunk", general.el[0], 0, open, blocked);
        GameObject wall = Child("Wall", rocks.transform, new Vector3(0, 0, 2));
        wall.tag = "Wall";
        wall.layer = HitLayer;
        // A thin 8 by 8 by 0.2 box at z 2 spans the chunk's width. Its child "wall" starts
        // inactive.
        wall.AddComponent<Collider>().size = new Vector3(8, 8, 0.2f);
        Child("wall", wall.transform).SetActive(false);
        Obstacle("Rock", rocks.transform, new Vector3(0, 0, 6));
        foreach (Elements zone in general.el)
        {
            zone.elements = new[] { crystals, rocks };
        }
        // A clone of the crystal chunk placed at z -1 under the map is the chunk the dive starts
        // in.
        GameObject first = UnityEngine.Object.Instantiate(crystals, new Vector3(0, 0, -1), Quaternion.identity, general.transform);
        first.name = "FirstChunk";

        // The menu: quests, shop, packs, events, settings.
        GameObject common = UI("Common", canvas.transform);
        QuestGenerator quests = common.AddComponent<QuestGenerator>();
        quests.dateTime = dateTime;
        quests.player = player;
        quests.QuestOrigin = UI("Quests", common.transform).transform;
        // Each entry is a quest prefab built by Quest<T>. The int is maxProgress, and the lambda
        // configures the quest-type component. For example, "Dive 500 m in all" has a maximum of
        // 500 and needs no extra setup.
        quests.QuestObject = new[]
        {
            Quest<QuestCloseCall>("Have 3 close calls with stalactites in a dive", 1, q => { q.objectName = "Stalactite"; q.hasToCollect = 3; }),
            Quest<QuestCloseCallDeposit>("Have 10 close calls with stalactites", 10, q => q.objectName = "Stalactite"),
            Quest<QuestCrash>("Crash into a rock", 1, q => { q.objectName = "Rock"; q.hasToCollect = 1; }),
            Quest<QuestCrashDeposit>("Pick up 20 crystals", 20, q => q.objectName = "Crystal"),
            Quest<QuestDepthDeposit>("Dive 500 m in all", 500, q => { }),
            Quest<QuestDepthInOneDive>("Reach 50 m in one dive", 1, q => q.requiredDepth = 50),
            Quest<QuestNoCrystals>("Dive 30 m twice without a crystal", 2, q => q.needed = 30),
            Quest<QuestVisitZone>("Visit zone 3", 1, q => q.zone = 3),
            Quest<QuestMinecart>("Ride a minecart", 1, q => q.objectName = "Minecart"),
            Condition<QuestConditionPickaxe, QuestCrashDeposit>("Pick up 10 crystals with the second pickaxe", 10, c => c.pickId = 1, q => q.objectName = "Crystal"),
            Condition<QuestConditionZone, QuestDepthDeposit>("Dive 100 m in zone 2", 100, c => c.zone = 2, q => { }),
        };

        GameObject packScene = UI("PackScene", canvas.transform);
        // The pack scene starts inactive, while the common menu stays active.
        packScene.SetActive(false);
        LootBoxMenu lootMenu = canvas.AddComponent<LootBoxMenu>();
        lootMenu.commonScene = common;
        lootMenu.packScene = packScene;
        lootMenu.pl = player;
        // The loot menu gets its own LoadScreenHandler with closeOnAwake set, separate from the
        // one in the Loading scene.
        lootMenu.loadScreen = UI("LoadScreen", canvas.transform).AddComponent<LoadScreenHandler>();
        lootMenu.loadScreen.loadScreenAnim = lootMenu.loadScreen.gameObject.AddComponent<Animator>();
        lootMenu.loadScreen.closeOnAwake = true;
        // The iron pick needs 0 cards, so Card marks it free; the gold and crystal picks need 20
        // and 50. Their counts are read from the prefs Card0 to Card2.
        PickaxeCard[] cards =
        {
            Card("Iron pick", 0, 0, "Card0"),
            Card("Gold pick", 1, 20, "Card1"),
            Card("Crystal pick", 2, 50, "Card2"),
        };
        lootMenu.Packs = new[] { Pack(cards) };
        GameObject collection = UI("Collection", common.transform);
        // The collection shows clones; the original cards stay in the pack's Cards array.
        foreach (PickaxeCard card in cards)
        {
            UnityEngine.Object.Instantiate(card, collection.transform);
        }
        // The pool's order (iron, gold, crystal) matches the cards' pickIds 0, 1 and 2, which the
        // cards write to the "Pick" pref.
        Elements pickaxes = Pool("Pickaxes", Host.Prefab("IronPick"), Host.Prefab("GoldPick"), Host.Prefab("CrystalPick"));
        SpawnObjectFromPreff pickModel = Child("PickModel", player.pick.transform).AddComponent<SpawnObjectFromPreff>();
        pickModel.PreffName = pickModel.PreffNameForAwake = "Pick";
        pickModel.getToSpawnFromHere = pickaxes;
        pickModel.spawnOnAwake = pickModel.realTime = true;

        GameObject crystalIcon = Host.Prefab("CrystalIcon", typeof(RectTransform));
        ShopGenerator shop = common.AddComponent<ShopGenerator>();
        shop.dateTime = dateTime;
        shop.ShopContenetOrigin = UI("Shop", common.transform).transform;
        // Arguments follow ShopOffer's order. "Crystals" is paid by an ad (2) and gives 100 of the
        // "crystal" pref. "Gold pick cards" costs 150 and can be bought at most 3 times. "Card
        // pack" gives a reward of type 1 stored under "packs".
        shop.AllShopItems = new[]
        {
            ShopOffer("Crystals", 2, 0, 0, "crystal", "100", crystalIcon, 0, 0),
            ShopOffer("Gold pick cards", 0, 0, 150, "Card1", "10", crystalIcon, 3, 0),
            ShopOffer("Crystal pick cards", 0, 0, 300, "Card2", "25", crystalIcon, 0, 50),
            ShopOffer("Free crystals", 0, 0, 0, "crystal", "20", crystalIcon, 1, 0),
            ShopOffer("Card pack", 0, 1, 200, "packs", "1", crystalIcon, 0, 0),
        };

        PrefToText crystalDisplay = Label("CrystalDisplay", common.transform).gameObject.AddComponent<PrefToText>();
        crystalDisplay.pref = "crystal";
        crystalDisplay.isInt = true;

        EventSwitcher events = common.AddComponent<EventSwitcher>();
        events.dateTime = dateTime;
        events.general = general;
        events.player = player;
        events.shopContent = shop.ShopContenetOrigin;
        // The currency display is given no pref here, unlike the crystal display above.
        events.currencyDisplay = Label("EventCurrency", common.transform).gameObject.AddComponent<PrefToText>();
        events.currencyDisplay.isInt = true;
        events.currencyDisplayIconParent = UI("EventIcon", common.transform).transform;
        // Only the Pumpkins event carries a pickaxe offer, costing 30; Snowflakes passes null.
        events.allEvents = new[]
        {
            Event("Pumpkins", ShopOffer("Pumpkin pick", 0, 0, 30, "Card2", "5", crystalIcon, 0, 0), open, blocked),
            Event("Snowflakes", null, open, blocked),
        };

        GameObject settings = UI("Settings", menu.transform);
        // The input choice cycles the "inpt" pref up to 2. The label maps values 0, 1 and 2 to
        // Drag, Joystick and Mouse. Hand side and frame rate go up to 1.
        CycleInt input = settings.AddComponent<CycleInt>();
        input.prefName = "inpt";
        input.max = 2;
        GameObject inputLabel = UI("InputLabel", settings.transform);
        inputLabel.AddComponent<Text>();
        StringToTextFromPrefInt inputName = inputLabel.AddComponent<StringToTextFromPrefInt>();
        inputName.prefName = "inpt";
        inputName.text = new[] { "Drag", "Joystick", "Mouse" };
        CycleInt handSide = UI("HandSide", settings.transform).AddComponent<CycleInt>();
        handSide.prefName = "handSide";
        handSide.max = 1;
        CycleInt fps = UI("FrameRate", settings.transform).AddComponent<CycleInt>();
        fps.prefName = "fps";
        fps.max = 1;
        GameObject sens = UI("Sensitivity", settings.transform);
        sens.AddComponent<Slider>();
        sens.AddComponent<SliderToPref>().pref = "sens";
        settings.AddComponent<ZeroPrefabs>();
    }

    static void TradeScene()
    {
        GameObject canvas = UI("Canvas", null);
        TradeNetworkManager manager = new GameObject("NetworkManager").AddComponent<TradeNetworkManager>();
        // The manager and the Trade component on the player prefab share these two labels, so
        // Program reads the price from the manager after T is pressed.
        manager.priceTXT = UI("Price", canvas.transform).AddComponent<Text>();
        manager.rewardTXT = UI("Reward", canvas.transform).AddComponent<Text>();
        manager.playerPrefab = Host.Prefab("TradePlayer", typeof(Trade));
        Trade trade = manager.playerPrefab.GetComponent<Trade>();
        trade.priceTXT = manager.priceTXT;
        trade.rewardTXT = manager.rewardTXT;
        // These trade values, 100 and 3, are set on the prefab, so every spawned player copies
        // them.
        trade.prc = 100;
        trade.rwrd = 3;
    }

    /// <summary>
    /// With worldPositionStays false, at is a local offset, zero by default. A null parent leaves
    /// the object at the root.
    /// </summary>
    static GameObject Child(string name, Transform parent, Vector3 at = default)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = at;
        return go;
    }

    static GameObject UI(string name, Transform parent)
    {
        // The RectTransform is given at creation, so UI children are laid out as UI.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    static TMP_Text Label(string name, Transform parent)
    {
        return UI(name, parent).AddComponent<TMP_Text>();
    }

    static ShowObject Panel(string name, Transform parent, bool shown)
    {
        // A panel starts visible or hidden according to startAsShown.
        ShowObject panel = UI(name, parent).AddComponent<ShowObject>();
        panel.startAsShown = shown;
        return panel;
    }

    static void Switch(string name, Transform parent, GameObject target, PlayerLook player, int state)
    {
        ActiveInMenu active = UI(name, parent).AddComponent<ActiveInMenu>();
        active.ToTrigger = target;
        active.gameState = state;
        Set(active, "pl", player);
    }

    /// <summary>
    /// What the inspector does for a private serialized field.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // Instance fields are looked up whether public or not. An integer given for an enum field
        // is converted first; for example, ShopOffer's payment 2 becomes the enum value 2 of pmnt.
        // A name that matches no field leaves f null, and SetValue then throws.
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        f.SetValue(target, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
    }

    static Elements Pool(string name, params GameObject[] elements)
    {
        Elements pool = new GameObject(name).AddComponent<Elements>();
        pool.elements = elements;
        return pool;
    }

    static GameObject Side(string name)
    {
        // Every side piece destroys itself along with another object through
        // DestroyWithOtherObject.
        GameObject side = Host.Prefab(name);
        side.AddComponent<DestroyWithOtherObject>();
        return side;
    }

    static GameObject Chunk(string name, Elements zone, int zoneId, Elements open, Elements blocked)
    {
        // Along z, the Entrance box at 1 with depth 2 covers 0 to 2, the Inside box at 5 with
        // depth 10 covers 0 to 10, and End sits at 10. The side spawner sits at x 3 and follows
        // this chunk's spawner, choosing between the open and blocked pools with the override
        // value 1.
        GameObject chunk = Host.Prefab(name);
        Spawn spawn = Child("Spawner", chunk.transform).AddComponent<Spawn>();
        spawn.thisCunk = chunk;
        spawn.el = zone;
        spawn.zoneId = zoneId;
        spawn.ChunkEnterace = Child("Entrance", chunk.transform, new Vector3(0, 0, 1)).AddComponent<Collider>();
        spawn.ChunkEnterace.size = new Vector3(8, 8, 2);
        spawn.ChunkCollider = Child("Inside", chunk.transform, new Vector3(0, 0, 5)).AddComponent<Collider>();
        spawn.ChunkCollider.size = new Vector3(8, 8, 10);
        spawn.end = Child("End", chunk.transform, new Vector3(0, 0, 10)).transform;
        SpawnDependingOnOtherSpawn side = Child("SideSpawner", chunk.transform, new Vector3(3, 0, 5)).AddComponent<SpawnDependingOnOtherSpawn>();
        side.dependsOnThisSpawn = spawn;
        side.ConditionForOverrideElements = new[] { 1 };
        side.defaultEl = open;
        side.overrideEl = blocked;
        side.end = side.transform;
        return chunk;
    }

    static GameObject CrystalHolder(Transform chunk, Vector3 at, string material)
    {
        // With no chunk, the holder is a prefab and the position is ignored.
        GameObject holder = chunk == null ? Host.Prefab("CrystalHolder") : Child("CrystalHolder", chunk, at);
        // The crystal is named "Crystal" for the "crystal" material, or else after the material
        // itself, such as "Pumpkins". The quests look for the name "Crystal".
        GameObject crystal = Child(material == "crystal" ? "Crystal" : material, holder.transform);
        crystal.tag = "Resource";
        crystal.layer = HitLayer;
        crystal.AddComponent<SphereCollider>();
        crystal.AddComponent<Resource>().material = material;
        Child("Mesh", crystal.transform).AddComponent<MeshRenderer>().material = new Material();
        return holder;
    }

    static void Obstacle(string name, Transform chunk, Vector3 at)
    {
        GameObject rock = Child(name, chunk, at);
        // The obstacle's plain collider keeps the default 1 by 1 by 1 size.
        rock.tag = "Obstacle";
        rock.layer = HitLayer;
        rock.AddComponent<Collider>();
    }

    static GameObject Quest<T>(string description, int max, Action<T> setUp) where T : Component
    {
        // The prefab is named after the quest type. Every quest is countable and rewards 50 of the
        // "crystal" pref. setUp runs last, on the freshly added T.
        GameObject go = Host.Prefab(typeof(T).Name, typeof(RectTransform));
        Quest quest = go.AddComponent<Quest>();
        quest.description = description;
        quest.maxProgress = max;
        quest.countable = true;
        quest.rewardPreffName = "crystal";
        quest.rewardAmount = 50;
        quest.progressText = Label("Progress", go.transform);
        quest.progressMaxText = Label("Max", go.transform);
        quest.progressMaxText2 = Label("Max2", go.transform);
        quest.descriptionText = Label("Description", go.transform);
        quest.rewardText = Label("Reward", go.transform);
        quest.RewardIcon = Host.Prefab("RewardIcon", typeof(RectTransform));
        quest.rewardPictureOrigin = UI("RewardPicture", go.transform).transform;
        quest.progressBar = UI("ProgressBar", go.transform).AddComponent<PrefToProgressBar>();
        quest.progressBar.bar = (RectTransform)UI("Bar", quest.progressBar.transform).transform;
        quest.progressBar.barLengthMax = 100;
        quest.animator = go.AddComponent<Animator>();
        quest.RewardLockedObject = new[] { UI("Locked", go.transform) };
        quest.RewardUnlockedObject = new[] { UI("Claim", go.transform) };
        quest.RewardClaimedObject = new[] { UI("Claimed", go.transform) };
        setUp(go.AddComponent<T>());
        return go;
    }

    static GameObject Condition<TCondition, T>(string description, int max, Action<TCondition> condition, Action<T> setUp) where TCondition : Component where T : Component
    {
        GameObject go = Quest(description, max, setUp);
        condition(go.AddComponent<TCondition>());
        // The name is replaced because Quest named the object after the quest type, not the
        // condition.
        go.name = typeof(TCondition).Name;
        return go;
    }

    static PickaxeCard Card(string name, int pickId, int bpNeeded, string pref)
    {
        GameObject go = Host.Prefab(name, typeof(RectTransform));
        PickaxeCard card = go.AddComponent<PickaxeCard>();
        card.ptpb = UI("Progress", go.transform).AddComponent<PrefToProgressBar>();
        card.ptpb.bar = (RectTransform)UI("Bar", card.ptpb.transform).transform;
        card.ptpb.barLengthMax = 100;
        card.ptt = Label("Count", go.transform).gameObject.AddComponent<PrefToText>();
        card.ptt.isInt = true;
        card.BpNeededText = Label("Needed", go.transform);
        card.BpNeededTextWhite = Label("NeededWhite", go.transform);
        card.Name = Label("Name", go.transform);
        card.PictureFrame = UI("Frame", go.transform).AddComponent<Image>();
        card.img = UI("Picture", go.transform).AddComponent<Image>();
        card.ps = UI("Select", go.transform).AddComponent<PreffSet>();
        card.ps.gameObject.AddComponent<Button>();
        // Pressing Select writes "Pick". PreffToActive then shows "Selected" only while "Pick"
        // equals this card's pickId.
        card.ps.preffName = new[] { "Pick" };
        card.ps.SetValue = true;
        card.ps.conditionPreffName = new string[1];
        card.ps.conditionValue = new int[1];
        card.ps.anim = card.ps.gameObject.AddComponent<Animator>();
        PreffToActive selected = go.AddComponent<PreffToActive>();
        selected.preffName = "Pick";
        selected.conditionValue = pickId;
        selected.equals = true;
        selected.toToggle = new[] { UI("Selected", go.transform) };
        card.ShowWhenObtained = UI("Obtained", go.transform);
        card.HideWhenObtained = UI("NotObtained", go.transform);
        card._name = name;
        card.pickId = pickId;
        // A card needing 0 cards counts as free.
        card.isFree = bpNeeded == 0;
        card.BpNeeded = bpNeeded;
        card.preffName = pref;
        card.Picture = new Sprite();
        card.PictureFrameColor = new Color(1, 1, 1);
        card.apply = true;
        Host.DrawGizmos(go);
        return card;
    }

    static GameObject Pack(PickaxeCard[] cards)
    {
        GameObject go = Host.Prefab("Pack", typeof(RectTransform));
        Lootbox pack = go.AddComponent<Lootbox>();
        pack.Cards = cards;
        // There are three ranges, the same count as the cards passed in and the spawn points made
        // below.
        pack.amount = new[] { new Vector2(1, 3), new Vector2(2, 5), new Vector2(1, 2) };
        pack.packAnim = go.AddComponent<Animator>();
        pack.openButton = UI("Open", go.transform);
        pack.timeBeforeDrop = 0.5f;
        pack.spawnpoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject point = UI("SpawnPoint" + i, go.transform);
            point.AddComponent<Animator>();
            Label("Amount", point.transform);
            pack.spawnpoints[i] = point.transform;
        }
        Host.DrawGizmos(go);
        return go;
    }

    /// <summary>
    /// payment: 0 in-game currency, 2 watch an ad; reward: 0 a pref, 1 a card pack.
    /// </summary>
    static GameObject ShopOffer(string name, int payment, int reward, int price, string rewardPref, string amount, GameObject currency, int maxBuys, int maxAmount)
    {
        GameObject go = Host.Prefab(name, typeof(RectTransform));
        ShopItem item = go.AddComponent<ShopItem>();
        // pmnt and rwrd are written through Set, which also converts these integers when the
        // fields are enums.
        Set(item, "pmnt", payment);
        Set(item, "rwrd", reward);
        item.price = Label("Price", go.transform);
        item.Name = Label("Name", go.transform);
        item.amount = Label("Amount", go.transform);
        item.picture = UI("Picture", go.transform).transform;
        item.currencyParent = UI("Currency", go.transform).transform;
        item.prefSet = go.AddComponent<PreffSet>();
        item.prefSet.preffName = new[] { rewardPref };
        item.prefSet.conditionPreffName = new string[1];
        item.prefSet.conditionValue = new int[1];
        item.prefSet.removeConditionValue = true;
        item.watchAddButon = UI("WatchAd", go.transform);
        item.payButton = UI("Pay", go.transform);
        item.soldOutPanel = UI("SoldOut", go.transform);
        item.NoInternetSign = UI("NoInternet", go.transform);
        // The sold-out and no-internet signs start hidden.
        item.soldOutPanel.SetActive(false);
        item.NoInternetSign.SetActive(false);
        item.buy = Child("BuyParticles", go.transform).AddComponent<ParticleSystem>();
        item.thisAnim = go.AddComponent<Animator>();
        item._price = price;
        item.CurrencyPrefName = "crystal";
        item._currency = currency;
        item.RewardPrefName = rewardPref;
        item._Name = name;
        item._amount = amount;
        // Each offer's picture is its own prefab named after the offer plus "Picture".
        item._picture = Host.Prefab(name + "Picture", typeof(RectTransform));
        item.maxBuys = maxBuys;
        item.maxAmountOfthisProduct = maxAmount;
        return go;
    }

    static EventPackege Event(string currency, GameObject pickaxeOffer, Elements open, Elements blocked)
    {
        // Chunk needs the event's pool, so the pool is created empty first and only filled with
        // this chunk once the chunk exists. The chunk uses zoneId 5, and its first holder uses the
        // currency as material, so that crystal is named after the currency.
        EventPackege package = new GameObject(currency + "Event").AddComponent<EventPackege>();
        package.eventCurrencyName = currency;
        package.eventCurrencySprite = Host.Prefab(currency + "Icon", typeof(RectTransform));
        package.eventTab = Host.Prefab(currency + "Tab", typeof(RectTransform));
        package.eventPickaxeShopOffer = pickaxeOffer;
        package.eventInitialEl = Pool(currency + "Zone");
        GameObject chunk = Chunk(currency + "Chunk", package.eventInitialEl, 5, open, blocked);
        CrystalHolder(chunk.transform, new Vector3(0, 0, 3), currency);
        CrystalHolder(chunk.transform, new Vector3(0, 0, 7), "crystal");
        package.eventInitialEl.elements = new[] { chunk };
        return package;
    }
}
