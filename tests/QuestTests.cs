/*
 * Checks the depth-in-one-dive quest on a hand-built scene that holds a bare player and one Quest.
 * Every text field shares a single TMP_Text, and a QuestDepthInOneDive tracker requires depth 100.
 * Crashes below the threshold must not count, one deep crash completes the quest, and claiming
 * twice pays the 50 crystal reward only once.
 */
using UnityEngine;
using TMPro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class QuestTests
{
    [Fact]
    public void DepthInOneDiveCountsACrashDeepEnoughAndPaysOnce()
    {
        PlayerPrefs.DeleteAll();
        Quest quest = null;
        PlayerLook player = null;
        Host.RegisterScene("quest", () =>
        {
            player = new GameObject("Body").AddComponent<PlayerLook>();
            GameObject go = new GameObject("Quest", typeof(RectTransform));
            quest = go.AddComponent<Quest>();
            quest.prefName = "quest1";
            quest.player = player;
            quest.countable = true;
            quest.maxProgress = 1;
            quest.rewardPreffName = "crystal";
            quest.rewardAmount = 50;
            quest.descriptionText = go.AddComponent<TMP_Text>();
            quest.rewardText = quest.progressText = quest.progressMaxText = quest.progressMaxText2 = quest.descriptionText;
            quest.RewardIcon = Host.Prefab("Icon");
            quest.rewardPictureOrigin = go.transform;
            quest.progressBar = go.AddComponent<PrefToProgressBar>();
            quest.progressBar.bar = (RectTransform)go.transform;
            quest.animator = go.AddComponent<Animator>();
            go.AddComponent<QuestDepthInOneDive>().requiredDepth = 100;
        });
        Host.LoadScene("quest");
        Host.Frame();

        // A crash at 50 is below the required 100 and counts nothing; 120 reaches maxProgress 1,
        // stored under "quest1".
        player.depthWhenCrashed.Invoke(50);
        Assert.Equal(0, quest.currentProgress);
        player.depthWhenCrashed.Invoke(120);
        Assert.Equal(1, PlayerPrefs.GetInt("quest1"));

        // The second claim plays "denied", and crystal stays at 50.
        quest.Claim();
        quest.Claim();
        Assert.Equal(50, PlayerPrefs.GetInt("crystal"));
        Assert.Equal("denied", quest.animator.state);
    }
}
