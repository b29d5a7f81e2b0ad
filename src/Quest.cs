/*
 * Shows one quest's progress and reward and lets the player claim the reward once. Progress is
 * stored in PlayerPrefs under prefName and reloaded on start. Each frame the texts and progress
 * bar are refreshed and the locked, unlocked and claimed objects are toggled. Claiming adds
 * rewardAmount to the pref named rewardPreffName and sets a "prefName completed" flag, which
 * blocks a second payout. Progress changes only while countable is set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Quest : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so the Inspector cannot set it. Start reads it as the key for both progress
    /// and the completed flag.
    /// </summary>
    [System.NonSerialized] [Header("Settings")] public string prefName;
    public int maxProgress = 10;
    public string description;

    /// <summary>
    /// Start overwrites this default with the stored value.
    /// </summary>
    public int currentProgress = 10;

    [Header("References")]
    public TMP_Text progressText;
    public TMP_Text progressMaxText;
    public TMP_Text progressMaxText2;
    public TMP_Text descriptionText;
    public TMP_Text rewardText;
    public GameObject RewardIcon;
    public Transform rewardPictureOrigin;
    public PrefToProgressBar progressBar;

    public Animator animator;

    public GameObject[] RewardLockedObject;
    public GameObject[] RewardUnlockedObject;
    public GameObject[] RewardClaimedObject;

    public string rewardPreffName;
    public int rewardAmount;

    public PlayerLook player;

    [Header("Track")]
    public bool countable = false;
    bool compleeted = false;
    // Start is called before the first frame update
    void Start()
    {
        currentProgress = PlayerPrefs.GetInt(prefName);
        descriptionText.text = description;
        rewardText.text = rewardAmount.ToString();
        Instantiate(RewardIcon, rewardPictureOrigin);

        // The bar gets its key and maximum once; Update feeds it the current value every frame.
        progressBar.preffName = prefName;
        progressBar.maxPreff = maxProgress;
    }

    // Update is called once per frame
    void Update()
    {
        progressText.text = currentProgress.ToString();
        progressMaxText.text = maxProgress.ToString();
        progressMaxText2.text = maxProgress.ToString();
        progressBar.preffNow = currentProgress;
        CheckComplete();
    }

    void CheckComplete()
    {
        foreach (GameObject go in RewardLockedObject)
        {
            // With maxProgress 10: progress 7 shows only the locked objects; 10 before claiming
            // shows the unlocked ones; after claiming, the claimed ones show.
            go.SetActive(currentProgress < maxProgress);
        }
        foreach (GameObject go in RewardUnlockedObject)
        {
            go.SetActive(currentProgress >= maxProgress && PlayerPrefs.GetInt(prefName+" completed") == 0);
        }
        foreach (GameObject go in RewardClaimedObject)
        {
            go.SetActive(PlayerPrefs.GetInt(prefName + " completed") == 1);
        }
    }
    public void Claim()
    {
        Debug.Log("Claim");
        // The same test that shows the unlocked objects, so a reward can be paid only once per
        // completed flag.
        if (currentProgress >= maxProgress && PlayerPrefs.GetInt(prefName + " completed") == 0)
        {
            PlayerPrefs.SetInt(rewardPreffName, PlayerPrefs.GetInt(rewardPreffName) + rewardAmount);
            PlayerPrefs.SetInt(prefName + " completed", 1);
            animator.Play("granted");
        }
        else
        {
            animator.Play("denied");
        }
    }

    public void AddProgress(int progress)
    {
        if (countable)
        {
            // Progress is not capped and can count past maxProgress.
            currentProgress += progress;
            PlayerPrefs.SetInt(prefName, currentProgress);
        }
    }
    public void AddProgress(float progress)
    {
        if (countable)
        {
            // The cast truncates toward zero, so 2.9 adds 2 and -1.5 adds -1.
            currentProgress += (int)progress;
            PlayerPrefs.SetInt(prefName, currentProgress);
        }
    }

    public void ReplaceProggerss(int progress)
    {
        if (countable)
        {
            // Overwrites rather than adds, so this can lower progress.
            currentProgress = progress;
            PlayerPrefs.SetInt(prefName, currentProgress);
        }
    }
}
