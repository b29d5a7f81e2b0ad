/*
 * Checks the smaller helper components one by one: each test builds bare objects for them, sets
 * their public fields as a scene would, steps frames through Host or runs the gizmo pass, and
 * asserts the result. The trade test redirects Console.Error, where Debug.Log and Debug.LogError
 * write, so the order of logged events can be matched.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Gives the object a RectTransform so the casts to RectTransform below succeed; a null parent
    /// leaves it at the root.
    /// </summary>
    static GameObject UI(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    [Fact]
    public void TradeHostLogsItsLifeAndTheLocalPlayerSetsTheTradeOnT()
    {
        // The finally block restores stderr even when an assertion fails, so later tests log
        // normally.
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            // On the host, pressing t must set the price to 100 and the Reward text to 3.
            Scenes.Register();
            Host.LoadScene("Trade");
            TradeNetworkManager manager = Play.Find<TradeNetworkManager>();
            Text price = manager.priceTXT;
            manager.StartHost();
            Host.Frame();
            Assert.Equal("", price.text);
            Input.PressKey("t");
            Host.Frame();
            Assert.Equal("100", price.text);
            Assert.Equal("3", GameObject.Find("Reward").GetComponent<Text>().text);
            // After the client connection is lost, a t press must leave the cleared price empty.
            price.text = "";
            manager.ClientConnectionLost();
            Host.Frame();
            Input.PressKey("t");
            Host.Frame();
            Assert.Equal("", price.text);
            manager.StopHost();
        }
        finally
        {
            Console.SetError(stderr);
        }
        // The log must hold these entries in this order; [\s\S]* matches any text, line breaks
        // included, between them.
        Assert.Matches("Server started[\\s\\S]*Connected[\\s\\S]*SetTrade[\\s\\S]*Disconnected[\\s\\S]*Server stoped", log.ToString());
    }

    [Fact]
    public void PanelsListsAndDebugLinesDoWhatTheirCodeSays()
    {
        PlayerLook player = Play.Sample();
        // After 12 frames the shown panel must be at scale 1, both hidden rects at 0, including
        // the one starting at 0.5, and the Terminal animator must hold TerminalInt 4.
        ShowObject panel = UI("Panel").AddComponent<ShowObject>();
        HideObject hider = UI("Hider").AddComponent<HideObject>();
        hider.obj = new[] { (RectTransform)UI("Hidden").transform, (RectTransform)UI("Shrunk").transform };
        hider.obj[1].localScale = new Vector3(0.5f, 0.5f, 1);
        hider.Terminal = hider.gameObject.AddComponent<Animator>();
        hider.TerminalInt = 4;
        // With more set and condition 3, Badge shows when level is 4 and hides again when it is 3,
        // so the test expects a strict greater-than.
        PreffToActive toActive = UI("ToActive").AddComponent<PreffToActive>();
        toActive.preffName = "level";
        toActive.conditionValue = 3;
        toActive.more = true;
        toActive.toToggle = new[] { UI("Badge") };
        // The test expects a content height of 250, which is 5 elements / 2 per line × 100 of
        // element height.
        ContentLengthOnElementCountInside content = UI("Content").AddComponent<ContentLengthOnElementCountInside>();
        content.toSeeForChildrenCount = content.transform;
        content.elementHight = 100;
        content.elementsInOneLine = 2;
        for (int i = 0; i < 5; i++)
        {
            UI("Element", content.transform);
        }
        ShowAd ad = UI("AdButton").AddComponent<ShowAd>();
        ad.adToInstantiate = Host.Prefab("Ad");
        Host.Frame();

        panel.Show();
        hider.Use();
        PlayerPrefs.SetInt("level", 4);
        ad.Show();
        // The logged message becomes the first line under scrollContentObject, with its text in a
        // TMP_Text, and the content is 100 tall.
        player.gameDebug.Log("hello");
        Host.Frames(12);
        Assert.Equal(1, panel.obj.localScale.x);
        Assert.Equal(0, hider.obj[0].localScale.x);
        Assert.Equal(0, hider.obj[1].localScale.x);
        Assert.Equal(4, hider.Terminal.GetInteger("Terminal"));
        Assert.True(toActive.toToggle[0].activeSelf);
        Assert.NotNull(GameObject.Find("Ad(Clone)"));
        Transform line = player.gameDebug.scrollContentObject.GetChild(0);
        Assert.Equal("hello", line.GetChild(0).GetComponent<TMP_Text>().text);
        Assert.Equal(100, player.gameDebug.scrollContentObject.sizeDelta.y);

        panel.Hide();
        PlayerPrefs.SetInt("level", 3);
        Host.Frames(40);
        Assert.Equal(0, panel.obj.localScale.x);
        Assert.False(toActive.toToggle[0].activeSelf);
        Assert.Equal(250, ((RectTransform)content.transform).sizeDelta.y);
    }

    [Fact]
    public void SoundsParticlesAnimatorsShakeAndTexturesDoWhatTheirCodeSays()
    {
        Play.Sample();
        // The shake is disabled and enabled after its position is set, and the test expects it
        // back at (1,2,3) once the 0.1 s shake is over.
        CameraShake shake = new GameObject("Camera").AddComponent<CameraShake>();
        shake.transform.localPosition = new Vector3(1, 2, 3);
        shake.enabled = false;
        shake.enabled = true;
        shake.shakeDuration = 0.1f;
        SoundHandler handler = new GameObject("Sound").AddComponent<SoundHandler>();
        handler.sound = handler.gameObject.AddComponent<AudioSource>();
        // The sound handler and particle trigger act once and clear their flag, while the animator
        // trigger keeps its bool true and sets the parameter named bool.
        handler.play = true;
        BoolToAnimatorParameter toAnimator = new GameObject("Lever").AddComponent<BoolToAnimatorParameter>();
        Animator animator = toAnimator.gameObject.AddComponent<Animator>();
        toAnimator.boolean = true;
        BoolToPlayParicle toParticle = new GameObject("Sparks").AddComponent<BoolToPlayParicle>();
        ParticleSystem particle = toParticle.gameObject.AddComponent<ParticleSystem>();
        toParticle.boolean = true;
        TextureMoveAnim texture = new GameObject("Water").AddComponent<TextureMoveAnim>();
        // The test expects an offset x of 1 after two frames, which matches 2 × 0.5.
        texture.mat = new Material();
        texture.displace = new Vector2(0.5f, 0);
        CreateSound creator = new GameObject("Creator").AddComponent<CreateSound>();
        // CreateAudio must make an object named after the clip that plays it and is gone after 100
        // more frames.
        creator.CreateAudio(new AudioClip { name = "Clink" });

        Host.Frames(2);
        Assert.NotEqual(new Vector3(1, 2, 3).ToString(), shake.transform.localPosition.ToString());
        Assert.True(handler.sound.isPlaying);
        Assert.False(handler.play);
        Assert.True(animator.GetBool("bool"));
        Assert.True(particle.isPlaying);
        Assert.False(toParticle.boolean);
        Assert.Equal(1, texture.mat.mainTextureOffset.x);
        Assert.True(GameObject.Find("Clink").GetComponent<AudioSource>().isPlaying);

        Host.Frames(100);
        Assert.Equal(new Vector3(1, 2, 3).ToString(), shake.transform.localPosition.ToString());
        Assert.Null(GameObject.Find("Clink"));
    }

    [Fact]
    public void WorldHelpersFollowThePlayerAndTheirChunk()
    {
        PlayerLook player = Play.Sample();
        Spawn spawn = Play.Find<Spawn>();
        GameObject zone = new GameObject("Zone");
        Collider around = zone.AddComponent<Collider>();
        around.size = new Vector3(4, 4, 4);
        ProximityAnimator proximityAnimator = zone.AddComponent<ProximityAnimator>();
        // Both proximity helpers share the zone's 4×4×4 collider and the sample's Spawn; the
        // animator's spwn is set through Scenes.Set rather than a field assignment.
        Scenes.Set(proximityAnimator, "spwn", spawn);
        proximityAnimator.anim = zone.AddComponent<Animator>();
        proximityAnimator.toPlay = "swing";
        proximityAnimator.colider = around;
        ProximityDestroy proximityDestroy = zone.AddComponent<ProximityDestroy>();
        proximityDestroy.spwn = spawn;
        proximityDestroy.colider = around;
        proximityDestroy.ToTurnOff = new GameObject("Cobweb");
        ProximitySetEvent proximityEvent = zone.AddComponent<ProximitySetEvent>();
        proximityEvent.spwn = spawn;
        // The lamp at z 10 must turn to face the player, so its forward z drops below -0.99.
        RotateToPlayer lamp = new GameObject("Lamp").AddComponent<RotateToPlayer>();
        lamp.transform.position = new Vector3(0, 0, 10);
        WayPoints path = new GameObject("Path").AddComponent<WayPoints>();
        // Children are named WayPoint (1), (2) and (4); the test expects two waypoints, so the
        // missing 3 ends the list.
        for (int i = 1; i <= 3; i++)
        {
            new GameObject("WayPoint (" + (i == 3 ? 4 : i) + ")").transform.SetParent(path.transform, false);
        }
        Host.Frames(10);

        Assert.Equal("swing", proximityAnimator.anim.state);
        Assert.False(proximityDestroy.ToTurnOff.activeSelf);
        Assert.Same(player, proximityEvent.player);
        Assert.True(lamp.transform.forward.z < -0.99f);
        Assert.Equal(2, path.WayPoint.Length);
        // The detector must already report a hit, and a small sphere placed at y 0.5 must then be
        // the object it reports.
        Assert.NotNull(player.GetComponent<PlayerCollisionDetect>().collidedWith);

        GameObject pebble = new GameObject("Pebble");
        pebble.AddComponent<SphereCollider>().radius = 0.1f;
        pebble.transform.position = new Vector3(0, 0.5f, 0);
        Host.Frame();
        Assert.Equal("Pebble", player.GetComponent<PlayerCollisionDetect>().collidedWith.name);
    }

    [Fact]
    public void TheGizmoPassAppliesCardPackAndProgressBarSettings()
    {
        // Settings here are applied by Host.DrawGizmos, not by frames: apply copies the card's
        // name, BP cost and pref name into its texts, condition, progress bar and toggle and is
        // then cleared.
        PlayerLook player = Play.Sample();
        PickaxeCard card = GameObject.Find("Collection").GetComponentInChildren<PickaxeCard>();
        card._name = "Steel pick";
        card.BpNeeded = 30;
        card.preffName = "Card9";
        card.isFree = false;
        card.apply = true;
        Play.Find<LootBoxMenu>().GoToPackScene(0);
        Lootbox pack = Play.Find<Lootbox>();
        pack.spawnpoints = new[] { pack.spawnpoints[2] };
        // With UpdatePreffNow set, the progress bar must read Card9 as 12 during the gizmo pass.
        PlayerPrefs.SetInt("Card9", 12);
        card.ptpb.UpdatePreffNow = true;
        Host.DrawGizmos();

        Assert.Equal("Steel pick", card.Name.text);
        Assert.Equal("30", card.BpNeededText.text);
        Assert.True(card.ps.conditional);
        Assert.Equal("Card9", card.ps.conditionPreffName[0]);
        Assert.Equal(30, card.ps.conditionValue[0]);
        Assert.Equal(30, card.ptpb.maxPreff);
        Assert.Equal("Card9", card.ptt.pref);
        Assert.False(card.apply);
        Assert.Equal(12, card.ptpb.preffNow);
        // The pack is cut to one spawn point, and its amounts and anim lists must be rebuilt from
        // that point's TMP_Text and Animator.
        Assert.Single(pack.amounts);
        Assert.Same(pack.spawnpoints[0].GetComponentInChildren<TMP_Text>(), pack.amounts[0]);
        Assert.Same(pack.spawnpoints[0].GetComponent<Animator>(), pack.anim[0]);
    }
}
