/*
 * Tests startup and settings through the real scenes: the Loading scene handing over to
 * SampleScene, first-launch defaults, the dive start sequence, restart and the settings controls.
 * Each test reaches its state through Play.Sample or Host, then reads PlayerPrefs, audio sources,
 * animator states and scene objects.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingSceneOpensShowsVersionAndHandsOverToSampleScene()
    {
        Scenes.Register();
        Host.LoadScene("Loading");
        Host.Frame();
        Assert.Equal("open", Play.Find<LoadScreenHandler>().loadScreenAnim.state);
        Assert.Equal("Ver. " + Application.version, GameObject.Find("Version").GetComponent<TMPro.TMP_Text>().text);

        // After 40 frames SampleScene must not have arrived yet, but it must arrive within 30
        // more, with the load screen closing.
        Host.Frames(40);
        Assert.Null(Play.Find<PlayerLook>());
        Assert.True(Play.Until(() => Play.Find<PlayerLook>() != null, 30));
        Assert.Equal("close", Play.Find<LootBoxMenu>().loadScreen.loadScreenAnim.state);
    }

    [Fact]
    public void FirstLaunchStoresDefaultsOnce()
    {
        // Fresh prefs store the defaults: fps 1 gives a target of 999 with no post-process volume.
        PlayerLook player = Play.Sample();
        Assert.Equal(0, PlayerPrefs.GetInt("inpt"));
        Assert.Equal(1, PlayerPrefs.GetInt("fps"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sens"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, player.audio[1].volume);
        Assert.Equal(999, Application.targetFrameRate);
        Assert.Null(player.transform.Find("PostProcessVolume(Clone)"));

        // The changed values survive a reload rather than being reset to defaults. fps 0 gives 60
        // and adds the post-process volume, and music 0 mutes audio[0].
        PlayerPrefs.SetInt("fps", 0);
        PlayerPrefs.SetInt("music", 0);
        player = Play.Sample(false);
        Assert.Equal(0, PlayerPrefs.GetInt("fps"));
        Assert.Equal(0, player.audio[0].volume);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(player.transform.Find("PostProcessVolume(Clone)"));
    }

    [Fact]
    public void StartingADiveRunsTheStartSequenceOnce()
    {
        // Before starting, the HUD is hidden, the title is shown and audio[0] plays.
        PlayerLook player = Play.Sample();
        GameObject hud = player.depth.transform.parent.gameObject;
        GameObject title = GameObject.Find("Canvas").transform.Find("Title").gameObject;
        Assert.False(hud.activeSelf);
        Assert.True(title.activeSelf);
        Assert.True(player.audio[0].isPlaying);

        player.gs.setState(State.Running);
        Host.Frame();
        Assert.True(player.gs.StartButton.hide);
        Assert.True(hud.activeSelf);
        Assert.False(title.activeSelf);
        Assert.Equal("Start", player.transform.parent.GetComponent<Animator>().state);
        Assert.Equal("Start", player.body.state);
        Assert.True(player.audio[1].isPlaying);
        Assert.False(player.audio[0].isPlaying);

        // Idle is forced so the test can time the teardown: OutsideLight still exists after 90
        // frames and is destroyed, along with MenuUI[0], within 20 more.
        player.body.Play("Idle");
        Host.Frames(90);
        Assert.Equal("Idle", player.body.state);
        Assert.NotNull(player.OutsideLight);
        Host.Frames(20);
        Assert.True(player.OutsideLight == null);
        Assert.True(player.MenuUI[0] == null);
    }

    [Fact]
    public void RestartReloadsTheSceneAfterTheDoorSoundAndKeepsPrefs()
    {
        PlayerLook player = Play.Sample();
        PlayerPrefs.SetInt("crystal", 7);
        // Restart plays audio[7] first; the scene has not yet reloaded after 45 frames and does
        // within 10 more, with prefs kept.
        player.Restart();
        Host.Frame();
        Assert.True(player.audio[7].isPlaying);
        Host.Frames(45);
        Assert.Same(player, Play.Find<PlayerLook>());
        Assert.True(Play.Until(() => Play.Find<PlayerLook>() != player, 10));
        Assert.Equal(7, PlayerPrefs.GetInt("crystal"));
    }

    [Fact]
    public void SettingsChangeTheirPrefs()
    {
        PlayerLook player = Play.Sample();
        player.ToggleMusic();
        Assert.Equal(0, player.audio[0].volume);
        player.ToggleMusic();
        Assert.Equal(1, player.audio[1].volume);

        CycleInt cycle = Play.Find<CycleInt>();
        // Cycling the input setting steps inpt 0 → 1 → 2 → 0, and 2 is labelled "Mouse".
        cycle.Cycle();
        cycle.Cycle();
        Host.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("inpt"));
        Assert.Equal("Mouse", GameObject.Find("InputLabel").GetComponent<UnityEngine.UI.Text>().text);
        cycle.Cycle();
        Assert.Equal(0, PlayerPrefs.GetInt("inpt"));

        UnityEngine.UI.Slider slider = GameObject.Find("Sensitivity").GetComponent<UnityEngine.UI.Slider>();
        Assert.Equal(0.5f, slider.value);
        slider.value = 0.8f;
        Host.Frame();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("sens"));

        // The HandSide and FrameRate cycles persist across a reload: hand scale -1 → 1 and frame
        // rate 999 → 60.
        Assert.Equal(-1, player.pick.transform.parent.localScale.x);
        Assert.Equal(999, Application.targetFrameRate);
        GameObject.Find("HandSide").GetComponent<CycleInt>().Cycle();
        GameObject.Find("FrameRate").GetComponent<CycleInt>().Cycle();
        player = Play.Sample(false);
        Assert.Equal(1, player.pick.transform.parent.localScale.x);
        Assert.Equal(60, Application.targetFrameRate);

        Play.Find<ZeroPrefabs>().Zero();
        Assert.Equal(0, PlayerPrefs.GetInt("onGameFirstLauch"));
    }
}
