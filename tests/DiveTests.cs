using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DiveTests
{
    /// <summary>
    /// Builds the sample scene at day 7, sets whether damage is ignored, moves the game state to
    /// Running and steps one frame so the dive is under way before the test acts.
    /// </summary>
    static PlayerLook Dive(bool ignoreDamage = false)
    {
        PlayerLook player = Play.Sample(day: 7);
        player.ignoreDamage = ignoreDamage;
        player.gs.setState(State.Running);
        Host.Frame();
        return player;
    }

    /// <summary>
    /// A full tap is one frame with button 0 held and one with it released; SetMouseButton derives
    /// down and up from the previous held state, so GetMouseButtonDown is true in the first frame
    /// and GetMouseButtonUp in the second.
    /// </summary>
    static void Tap()
    {
        Input.SetMouseButton(0, true);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame();
    }

    [Fact]
    public void SteeringFollowsDragJoystickAndMouseAndPitchIsClamped()
    {
        PlayerLook player = Dive(true);
        // With default prefs the pick's parent is mirrored on x (-1) and the joystick is hidden;
        // the inpt and handSide prefs set below change both.
        Assert.Equal(-1, player.pick.transform.parent.localScale.x);
        Assert.False(player.variableJoystick.gameObject.activeSelf);
        // Dragging with button 0 held moves the mouse 10 units right per frame, from x 100 to 150,
        // and the player must turn right, so forward.x ends above 0.05.
        for (int i = 0; i < 6; i++)
        {
            Input.SetMouseButton(0, true);
            Input.mousePosition = new Vector3(100 + 10 * i, 100, 0);
            Host.Frame();
        }
        Input.SetMouseButton(0, false);
        Assert.True(player.transform.forward.x > 0.05f);

        // inpt 1 switches steering to the joystick, which becomes active on the next frame, and
        // handSide 1 puts the pick's parent back to scale 1.
        PlayerPrefs.SetInt("inpt", 1);
        PlayerPrefs.SetInt("handSide", 1);
        Host.Frame();
        Assert.True(player.variableJoystick.gameObject.activeSelf);
        Assert.Equal(1, player.pick.transform.parent.localScale.x);
        // Holding the joystick full left for 20 frames must turn the player left, so forward.x
        // ends below -0.05.
        player.variableJoystick.Horizontal = -1;
        Host.Frames(20);
        player.variableJoystick.Horizontal = 0;
        Assert.True(player.transform.forward.x < -0.05f);

        // inpt 2 switches steering to the mouse axes; the joystick is still expected to be active
        // afterwards.
        PlayerPrefs.SetInt("inpt", 2);
        float[] pitches = new float[2];
        // i / 100 stores the last pitch of frames 0 to 99 in pitches[0] and of frames 100 to 199
        // in pitches[1]; pushing Mouse Y by 5 every frame must lift forward.y past 0.5 and then
        // hold it to three decimals, which shows the pitch is clamped.
        for (int i = 0; i < 200; i++)
        {
            Input.SetAxis("Mouse Y", 5);
            Host.Frame();
            pitches[i / 100] = player.transform.forward.y;
        }
        Assert.True(player.variableJoystick.gameObject.activeSelf);
        Assert.True(pitches[0] > 0.5f);
        Assert.Equal(pitches[0], pitches[1], 3);
    }

    [Fact]
    public void DescentGrowsDepthWithClampedVelocityAndMovesTheMap()
    {
        PlayerLook player = Dive(true);
        // The test expects the map, not the player, to move toward negative z by the depth gained,
        // within 0.1.
        float mapStart = player.map.position.z;
        Host.Frames(50);
        // After 50 frames velocity must be between 3 and 3.2 and depth between 3 and 3.3; the
        // depth text shows the depth rounded to two decimals and the multiplier text stays x1.
        Assert.InRange(player.velocity, 3f, 3.2f);
        Assert.InRange(player.depthValue, 3f, 3.3f);
        Assert.Equal((Mathf.Round(player.depthValue * 100) / 100).ToString(), player.depth.text);
        Assert.Equal("x1", player.ResourcesMultiplier.text);
        Assert.InRange(mapStart - player.map.position.z, player.depthValue, player.depthValue + 0.1f);

        // A huge acceleration must hit the velocity cap within five frames, and the test expects
        // the cap to be exactly 5.
        player.accel = 1000;
        Host.Frames(5);
        Assert.Equal(5, player.velocity);
    }

    [Fact]
    public void ChunksBuildAtTheEndWithTheirDependantsAndLeftOnesGo()
    {
        // A fixed seed makes chunk choices repeatable; without starting the dive, 20 frames must
        // leave SegementsInScene at 5 with six chunks, each with a Spawn and a Spawner child, at z
        // -1 to 49 in steps of 10.
        Random.InitState(0);
        PlayerLook player = Play.Sample(day: 7);
        General general = player.generalGenerator;
        Host.Frames(20);
        Assert.Equal(5, general.SegementsInScene);
        List<Transform> chunks = ChildrenWith<Spawn>(player.map);
        Assert.Equal(new float[] { -1, 9, 19, 29, 39, 49 }, chunks.Select(c => Mathf.Round(c.position.z)).OrderBy(z => z));
        // Only chunks below z 45 are checked, since the one at 49 has no next chunk to look at.
        foreach (Transform chunk in chunks.Where(c => c.position.z < 45))
        {
            // The dependant builds from the override pool when the next chunk is element 1.
            Transform next = chunks.First(c => Mathf.Round(c.position.z) == Mathf.Round(chunk.position.z) + 10);
            // Boards is expected when the next chunk's name starts with RockChunk, Support
            // otherwise, and the attachment's DestroyWithOtherObject must point back at this
            // chunk.
            string side = next.name.StartsWith("RockChunk") ? "Boards(Clone)" : "Support(Clone)";
            Assert.Contains(Play.Children(player.map), t => t.name == side && t.GetComponent<DestroyWithOtherObject>().obj == chunk.gameObject);
        }

        // With this seed each SpawnSmall spot holds either nothing or one child, both cases occur,
        // and every filled spot holds a CrystalHolder clone.
        int[] small = Object.FindObjectsOfType<SpawnSmall>().Select(spot => spot.transform.childCount).ToArray();
        Assert.Equal(new[] { 0, 1 }, small.Distinct().OrderBy(n => n));
        Assert.All(Object.FindObjectsOfType<SpawnSmall>().Where(spot => spot.transform.childCount == 1), spot => Assert.Equal("CrystalHolder(Clone)", spot.transform.GetChild(0).name));

        // Once running, the first chunk must be removed within 400 frames; its attachment is still
        // present at that point and must go within 60 more, after which the generator refills to 5
        // segments and six chunks.
        GameObject first = GameObject.Find("FirstChunk");
        DestroyWithOtherObject attachment = Object.FindObjectsOfType<DestroyWithOtherObject>().First(d => d.obj == first);
        player.ignoreDamage = true;
        player.gs.setState(State.Running);
        Assert.True(Play.Until(() => first == null, 400));
        Assert.True(attachment != null);
        Assert.True(Play.Until(() => attachment == null, 60));
        Assert.True(Play.Until(() => general.SegementsInScene == 5, 100));
        Assert.Equal(6, ChildrenWith<Spawn>(player.map).Count);
    }

    /// <summary>
    /// Picks chunks out of the map's direct children: those with a T on themselves or below and a
    /// direct child named Spawner.
    /// </summary>
    static List<Transform> ChildrenWith<T>(Transform map)
    {
        return Play.Children(map).Where(t => t.GetComponentInChildren<T>() != null && t.Find("Spawner") != null).ToList();
    }

    [Fact]
    public void ZoneSwitchesAfterItsDepthAndOtherZonesBuildForced()
    {
        PlayerLook player = Play.Sample(day: 7);
        General general = player.generalGenerator;
        // Seeding 1 and drawing one zone index, then seeding 1 again, predicts the zone the
        // generator picks, as the test relies on the switch taking the first Random.Range draw
        // after the reseed.
        Random.InitState(1);
        int expected = Random.Range(0, general.el.Length);
        Random.InitState(1);
        // A zone depth of 41 must trigger a switch on the next frame, and the switch resets the
        // zone depth to 0.
        player.currnetZoneDepth = 41;
        Host.Frame();
        Assert.Equal(expected, general.zoneNow);
        Assert.Equal(0, player.currnetZoneDepth);

        // With zoneNow at 5, the event chunk built over the next 20 frames must come from a Spawn
        // whose zoneId is 0, and a Boards attachment must be tied to that Spawn's chunk.
        general.zoneNow = 5;
        Host.Frames(20);
        Transform eventChunk = Play.Children(player.map).First(t => t.name == player.eventPointName + "Chunk(Clone)");
        // The builder is found by matching its end point's z to the event chunk's z.
        Spawn builder = Object.FindObjectsOfType<Spawn>().First(s => s.end.position.z == eventChunk.position.z);
        Assert.Equal(0, builder.zoneId);
        Assert.Contains(Play.Children(player.map), t => t.name == "Boards(Clone)" && t.GetComponent<DestroyWithOtherObject>().obj == builder.thisCunk);
    }

    [Fact]
    public void PickingUpCountsCrystalsStoresEventCurrencyAndShowsWalls()
    {
        // Damage is on here; the crystal in the first chunk lies in the path and must be collected
        // within 100 frames.
        PlayerLook player = Dive();
        List<string> touched = new List<string>();
        List<string> closeCalls = new List<string>();
        // The listeners record the names of objects touched and of objects passed closely.
        player.touchedObject.AddListener(go => touched.Add(go.name));
        player.closeCallObject.AddListener(go => closeCalls.Add(go.name));
        Transform firstCrystal = GameObject.Find("FirstChunk").transform.Find("CrystalHolder");

        Assert.True(Play.Until(() => player.resourcesInThisDive == 1, 100));
        Assert.True(player.pickBreakParticle.isPlaying);
        Assert.Equal("Hit", player.pick.state);
        Assert.Equal("ItemPickup", player.gs.transform.Find("ItemPickupFlash").GetComponent<Animator>().state);
        // A crystal pickup resets depthAfterCrystal to 0 and reports the object named Crystal; its
        // holder is gone one frame later.
        Assert.Equal(0, player.depthAfterCrystal);
        Assert.Equal(new[] { "Crystal" }, touched);
        Host.Frame();
        Assert.True(firstCrystal == null);

        // A pickup 1.5 ahead whose Resource material is the event point name must add 1 to that
        // pref and to eventPointThisDive while the crystal count stays at 1.
        GameObject pickup = Play.Ahead(player, player.eventPointName, "Resource", 1.5f);
        pickup.AddComponent<Resource>().material = player.eventPointName;
        Assert.True(Play.Until(() => PlayerPrefs.GetInt(player.eventPointName) == 1, 20));
        Assert.Equal(1, player.eventPointThisDive);
        Assert.Equal(1, player.resourcesInThisDive);

        // Nearing a Wall must activate its inactive child named wall, and passing a Stalactite
        // must count as a close call without ending the run.
        GameObject wall = Play.Ahead(player, "Wall", "Wall", 1.5f);
        GameObject inside = new GameObject("wall");
        inside.transform.SetParent(wall.transform, false);
        inside.SetActive(false);
        Assert.True(Play.Until(() => inside.activeSelf, 20));
        Assert.True(Play.Until(() => closeCalls.Contains("Stalactite"), 100));
        Assert.Equal(State.Running, player.gs.State);
    }

    [Fact]
    public void CrashShowsTheCrashScreenAndCountsCrystalsIn()
    {
        // Prefs hold 100 stored crystals and a highscore of 1; with damage ignored, a rock placed
        // after 100 frames of descent must not end the run.
        PlayerLook player = Dive(true);
        PlayerPrefs.SetInt("crystal", 100);
        PlayerPrefs.SetFloat("Highscore", 1);
        Host.Frames(100);
        Play.Ahead(player, "Rock", "Obstacle", 1.5f);
        Host.Frames(20);
        Assert.Equal(State.Running, player.gs.State);

        // With damage on and two event points, the next rock must kill within 20 frames, play
        // Death and audio[3], and stop audio[1].
        player.ignoreDamage = false;
        player.eventPointThisDive = 2;
        Play.Ahead(player, "Rock", "Obstacle", 1.5f);
        Assert.True(Play.Until(() => player.gs.State == State.Dead, 20));
        Assert.Equal("Death", player.GeneralAnimator.state);
        Assert.True(player.audio[3].isPlaying);
        Assert.False(player.audio[1].isPlaying);

        DeathScreen death = player.deathScreen;
        // Once the crash screen button reaches scale 1, the depth beats the highscore of 1, so New
        // Highscore shows and the pref takes the depth; stored crystals grow by
        // resourcesInThisDive times resourcesModifier, truncated to int.
        Assert.True(Play.Until(() => player.CrashScreenButton.obj.localScale.x >= 1, 500));
        Assert.Equal(player.depth.text, death.CrashScreenDepth.text);
        Assert.Equal("New Highscore", death.CrashScreenDepthText.text);
        Assert.True(death.highscoreParticles.isPlaying);
        Assert.Equal(player.depthValue, PlayerPrefs.GetFloat("Highscore"));
        Assert.Equal(100 + (int)(player.resourcesInThisDive * player.resourcesModifier), PlayerPrefs.GetInt("crystal"));
        // The event points show as "+ 2", and an icon named after the event point is cloned beside
        // the text.
        Assert.Equal("+ 2", death.CrashScreenEventPoints.text);
        Assert.NotNull(death.CrashScreenEventPoints.transform.parent.Find(player.eventPointName + "Icon(Clone)"));
    }

    [Fact]
    public void CrystalsAreCountedInTiersUntilTheTotalIsReached()
    {
        // Crashing straight from the sample with 215 crystals; the loop records each change of the
        // crystal pref until the crash screen button shows.
        PlayerLook player = Play.Sample();
        player.resourcesInThisDive = 215;
        player.gs.setState(State.Crashed);
        List<int> steps = new List<int>();
        int stored = 0;
        Assert.True(Play.Until(() =>
        {
            int now = PlayerPrefs.GetInt("crystal");
            if (now != stored)
            {
                steps.Add(now - stored);
                stored = now;
            }
            return player.CrashScreenButton.show;
        }, 1000));
        // Counting moves in steps of 15, 5 and 1 with exactly two 15s, so 30 come in 15s and the
        // other 185 in 5s and 1s; the total reaches 215 and the resources text ends at x0.
        Assert.Equal(new[] { 15, 5, 1 }, steps.Distinct());
        Assert.Equal(2, steps.Count(s => s == 15));
        Assert.Equal(215, stored);
        Assert.Equal("x0", player.deathScreen.CrashScreenResources.text);
    }

    [Fact]
    public void ContinueMovesBackToTheChunkAndResumesAfterAFullTap()
    {
        // Damage is on; after 50 frames a rock ahead must kill the player within 20 frames.
        PlayerLook player = Dive();
        Host.Frames(50);
        Play.Ahead(player, "Rock", "Obstacle", 1.5f);
        Assert.True(Play.Until(() => player.gs.State == State.Dead, 20));
        Host.Frames(10);

        // Respawn plays Respawn and puts the player on currentChunk's position, to three decimals.
        player.Respawn();
        Assert.Equal("Respawn", player.GeneralAnimator.state);
        Assert.Equal(0, (player.currentChunk.position - player.transform.position).magnitude, 3);
        // After a tap the player must still be Dead 40 frames later and Running 20 frames after
        // that, with audio[1] playing.
        Tap();
        Host.Frames(40);
        Assert.Equal(State.Dead, player.gs.State);
        Host.Frames(20);
        Assert.Equal(State.Running, player.gs.State);
        Assert.True(player.audio[1].isPlaying);

        // After a second crash and respawn, 60 frames without a tap leave the player Dead; a tap
        // and one frame at a 0.005 step must then resume the run.
        Play.Ahead(player, "Rock", "Obstacle", 1.5f);
        Assert.True(Play.Until(() => player.gs.State == State.Dead, 20));
        player.Respawn();
        Host.Frames(60);
        Assert.Equal(State.Dead, player.gs.State);
        Host.FrameStep = 0.005f;
        Tap();
        Host.Frame();
        Assert.Equal(State.Running, player.gs.State);
    }

    [Fact]
    public void PauseShowsThePanelFreezesTimeAndResumes()
    {
        // pause.Set opens the panel with appear and stops the music at once; timeScale stays 1 for
        // 20 frames, is 0 after 10 more, and depth then stops growing.
        PlayerLook player = Dive(true);
        Pause pause = player.pause;
        pause.Set();
        Host.Frame();
        Assert.True(pause.onOnPause.show);
        Assert.Equal("appear", pause.onOnPause.transform.parent.GetComponent<Animator>().state);
        Assert.False(pause.music.isPlaying);
        Host.Frames(20);
        Assert.Equal(1, Time.timeScale);
        Host.Frames(10);
        Assert.Equal(0, Time.timeScale);
        float depth = player.depthValue;
        Host.Frames(10);
        Assert.Equal(depth, player.depthValue);

        // Escape while paused must clear pause, restore timeScale and music, and hide the panel
        // with disapear.
        Input.PressKey("escape");
        Host.Frames(2);
        Assert.Equal(0, pause.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.True(pause.music.isPlaying);
        Assert.True(pause.onOnPause.hide);
        Assert.Equal("disapear", pause.onOnPause.transform.parent.GetComponent<Animator>().state);

        // With the player disabled and the game crashed, Stop and escape are expected to leave
        // pause at 1 while timeScale stays 1 and music keeps playing.
        player.enabled = false;
        player.gs.State = State.Crashed;
        pause.Stop();
        Input.PressKey("escape");
        Host.Frames(40);
        Assert.Equal(1, pause.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.True(pause.music.isPlaying);
    }
}
