/*
 * Runs the crash screen as a timed sequence, where each DoOnDeathScreen call adds the frame time
 * to ShowDeathScreenDelay. The first call takes a snapshot of the crash: it sends the depth to
 * listeners and stores the dive's haul and the current crystal balance. After 1 s the highscore
 * screen appears. After 2 s the event points and the highscore record are handled. Once that
 * screen is at full scale, AccureResource moves crystals into the saved balance step by step until
 * the snapshot total is reached, and then the crash screen button is shown.
 */
using UnityEngine;
using TMPro;
using System;

public class DeathScreen : MonoBehaviour
{
    /// <summary>
    /// One payout tier: while fewer than remaining crystals are still to be paid, each step pays
    /// rate crystals.
    /// </summary>
    [Serializable]
    public class CrystalAccuringRate
    {
        public int remaining;
        public int rate;

        public CrystalAccuringRate (int remaining, int rate)
        {
            this.remaining = remaining;
            this.rate = rate;
        }

    }

    public PlayerLook player;
    //CrystalAccuring
    public CrystalAccuringRate[] crystalAccuringRates = new CrystalAccuringRate[]
    {
        new CrystalAccuringRate(10, 1),
        new CrystalAccuringRate(200, 5),
        new CrystalAccuringRate(int.MaxValue, 15)
    };
    public float beforeAccuringCrystals = 2.05f;

    public AudioSource accureCrystalSound;
    public AudioSource highscore;
    public ParticleSystem highscoreParticles;

    public GameObject CrachScreenFloatingCrystal;

    public ShowObject HighscoreScreen;

    public TMP_Text depth;
    public TMP_Text CrashScreenDepth;
    public TMP_Text CrashScreenResources;
    public TMP_Text CrashScreenDepthText;
    public TMP_Text CrashScreenEventPoints;
    public GameObject EventPointsIcon;
    public ShowObject CrashScreenButton;
    public ShowObject ContinueButton;

    public bool spawnEventCurrencyIcon;
    public int resourcesThisDiveFloating;
    public bool playHighscoreParticle;
    /// <summary>
    /// Balance at crash time; payout stops once the saved balance reaches this plus the dive's
    /// haul.
    /// </summary>
    public int resourcesWhenCrashed;

    public float ShowDeathScreenDelay;

    /// <summary>
    /// Set after the first call so the crash snapshot is taken only once.
    /// </summary>
    private bool countHighscore;

    

    /// <summary>
    /// Pays from the first tier whose remaining is above the crystals left: with 250 left the 15
    /// tier gives 235, with 150 left the 5 tier is used, and with 8 left the 1 tier.
    /// </summary>
    private void AccureResource(string resourcePrefKey)
    {
        foreach (CrystalAccuringRate rate in crystalAccuringRates)
        {
            if (resourcesThisDiveFloating < rate.remaining)
            {
                PlayerPrefs.SetInt(resourcePrefKey, PlayerPrefs.GetInt(resourcePrefKey) + rate.rate);
                resourcesThisDiveFloating -= rate.rate;
                break;
            }
        }
        // Each step plays its own copy of the sound, destroyed after one second, so steps in quick
        // succession each get a separate source.
        AudioSource _sound = Instantiate(accureCrystalSound, null);
        _sound.gameObject.SetActive(true);
        Destroy(_sound.gameObject, 1);
        CrashScreenResources.text = "x" + resourcesThisDiveFloating.ToString();
        Destroy(Instantiate(CrachScreenFloatingCrystal, CrashScreenResources.transform.GetChild(0)), 1);
        // Setting the timer back to 2 makes the next step wait until it passes 2.05 again, so
        // payouts come roughly 0.05 s apart.
        ShowDeathScreenDelay = 2f;
    }

    public void DoOnDeathScreen()
    {
        float _depth = player.depthValue;        

        // The haul is scaled by the modifier and truncated: 37 resources at 1.5 give 55.
        int resourcesThisDive = (int)(player.resourcesInThisDive * player.resourcesModifier);

        ContinueButton.Hide();

        ShowDeathScreenDelay += Time.deltaTime;
        CrashScreenDepth.text = depth.text;
        


        //upon first frame
        if (countHighscore == false)
        {
            // Listeners, including the depth quests in this document, receive the crash depth here
            // once per crash.
            player.depthWhenCrashed.Invoke(_depth);
            resourcesThisDiveFloating = resourcesThisDive;
            CrashScreenResources.text = "x" + resourcesThisDive.ToString();
            resourcesWhenCrashed = PlayerPrefs.GetInt("crystal");

            countHighscore = true;
        }

        //1 Secs
        //Show depth
        if (ShowDeathScreenDelay > 1)
        {
            HighscoreScreen.Show();
            // The label is set here during the 1 to 2 s window, before the record is saved. After
            // saving, this comparison fails, but the label keeps its text.
            if (_depth > PlayerPrefs.GetFloat("Highscore"))
            {
                Debug.Log("highscore");
                CrashScreenDepthText.text = "New Highscore";
            }
        }

        //2secs
        //Spawn crystal icons
        if (ShowDeathScreenDelay > 2)
        {
            if (player.eventPointThisDive > 0 && spawnEventCurrencyIcon == false)
            {
                CrashScreenEventPoints.transform.parent.GetComponent<ShowObject>().Show();
                Instantiate(player.EventPointsIcon, CrashScreenEventPoints.transform.parent);
                CrashScreenEventPoints.text = "+ " + player.eventPointThisDive.ToString();
                spawnEventCurrencyIcon = true;
            }
            if (_depth > PlayerPrefs.GetFloat("Highscore"))
            {
                // The flag makes the particles and sound start once, even though the record check
                // can repeat.
                if(playHighscoreParticle == false)
                {
                    highscoreParticles.Play();
                    highscore.Play();
                    playHighscoreParticle = true;
                }
                PlayerPrefs.SetFloat("Highscore", _depth);
            }
            // Payout waits until the highscore screen has scaled up to exactly 1.
            if(HighscoreScreen.obj.localScale.x == 1)
            {
                // The target is computed again on each call from the balance snapshot plus the
                // dive haul.
                if (PlayerPrefs.GetInt("crystal") < resourcesWhenCrashed + resourcesThisDive)
                {
                    if (ShowDeathScreenDelay > 2.05)
                    {
                        AccureResource("crystal");
                    }
                }
                else
                {
                    CrashScreenButton.Show();
                }
            }
        }
    }
}
