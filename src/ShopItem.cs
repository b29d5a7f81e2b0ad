/*
 * Configures one shop entry and handles its purchase. Start runs Apply, which writes the price
 * condition, reward pref and reward amount into the linked PreffSet. Start then rebuilds the
 * currency icon and picture and checks whether the item is sold out. Buy, or AdWatched for ad-paid
 * items, goes through CountReward, which asks the PreffSet to charge and grant. On success it
 * either updates the sold-out state through CheckAvailability or opens a loot pack; on failure
 * Deny plays the error feedback.
 */
using UnityEngine;
using TMPro;
public class ShopItem : MonoBehaviour
{
    enum Payment { InGameCurrncy, Donate, WatchAdd }
    [SerializeField] Payment pmnt;
    enum Reward { InGameCurrncy, LootPack }
    [SerializeField] Reward rwrd;
    public TMP_Text price;
    public TMP_Text Name;
    public TMP_Text amount;
    public Transform picture;
    public Transform currencyParent;
    public PreffSet prefSet;
    public GameObject watchAddButon;
    public GameObject payButton;
    public GameObject soldOutPanel;
    public GameObject NoInternetSign;
    public ParticleSystem buy;
    public LootBoxMenu lootBoxMenu;
    public Animator thisAnim;
    public AudioSource succesfulBuySound;
    public AudioSource errorBuySound;

    [Header("Pay with in game currency")]
    public int _price;
    public string CurrencyPrefName;
    public GameObject _currency;

    [Header("Reward Pref")]
    public string RewardPrefName;

    [Header("Reward Pack")]
    public int packId;

    [Header("Product")]
    public Color particleColor;
    public string _Name;
    public bool amountAsString;
    public string _amount;
    public GameObject _picture;
    public float pictureRotation;

    public int maxBuys;
    public int maxAmountOfthisProduct;
    private void OnDrawGizmos()
    {
    }
    private void Apply()
    {
        payButton.SetActive(pmnt == Payment.InGameCurrncy);
        watchAddButon.SetActive(pmnt == Payment.WatchAdd);
        Name.text = _Name;
        if (amountAsString)
        {
            amount.text = _amount;
        }
        else
        {
            // A numeric amount gets a plus sign, so "50" shows as "+50".
            amount.text = "+" + _amount;
        }
        if (pmnt == Payment.InGameCurrncy )
        {
            if (_price > 0)
            {
                price.text = _price.ToString();
                // Writes into the existing first slots, so the PreffSet arrays must already hold
                // at least one entry.
                prefSet.conditionPreffName[0] = CurrencyPrefName;
                prefSet.conditionValue[0] = _price;
                prefSet.conditional = true;
            }
            else
            {
                // A price of 0 or below makes the item free by turning off the currency condition.
                prefSet.conditional = false;
                price.text = "Free";
            }
        }
        if (pmnt == Payment.WatchAdd)
        {
            prefSet.conditional = false;
        }

        if (rwrd == Reward.LootPack)
        {
            // A loot pack grants nothing through the pref. Set still charges the price, but it
            // adds 0 to the target.
            prefSet.value = 0;
        }
        else
        {
            prefSet.preffName[0] = RewardPrefName;

            if (!amountAsString)
            {
                // The amount is parsed as an invariant-culture float and truncated, so "2.5"
                // grants 2. Text that is not a number makes float.Parse throw.
                prefSet.value = (int)float.Parse(_amount, System.Globalization.CultureInfo.InvariantCulture);
            }
           
        }
    }
    void Start()
    {
        Apply();
        payButton.SetActive(pmnt == Payment.InGameCurrncy);
        watchAddButon.SetActive(pmnt == Payment.WatchAdd);
        // Replaces any inspector value with the first LootBoxMenu found in the scene.
        lootBoxMenu = FindObjectOfType<LootBoxMenu>();
        if (currencyParent.childCount > 0)
        {
            for (int i = currencyParent.childCount - 1; i >= 0; i--)
            {
                // Clears the old children first, so repeated setups do not stack copies of the
                // icon.
                DestroyImmediate(currencyParent.GetChild(i).gameObject);
            }
        }
        if (_price > 0)
        {
            GameObject Curr = Instantiate(_currency, currencyParent);
            Curr.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        }
        picture.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, pictureRotation);
        if (picture.childCount > 0)
        {
            for (int i = picture.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(picture.GetChild(i).gameObject);
            }
        }
        GameObject NewPicture = Instantiate(_picture,picture);
        NewPicture.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        // Checked on start only when a product cap is set, without counting a purchase. The
        // second call decides the final button and panel state.
        if(maxAmountOfthisProduct > 0)
        {
            CheckAvailability(PlayerPrefs.GetInt(RewardPrefName) >= maxAmountOfthisProduct, false);
            CheckAvailability(PlayerPrefs.GetInt(name + "Buys") >= maxBuys && !(PlayerPrefs.GetInt(RewardPrefName) < maxAmountOfthisProduct), false);
        }
       
    }
    private void Update()
    {

    }
    public void Buy()
    {

        // Ad-paid items give no reward here. Their reward comes only through AdWatched, which
        // calls CountReward directly.
        if (pmnt == Payment.WatchAdd)
        {
            Debug.Log("ShopItem Showe ad");
            return;
        }
        CountReward();
    }
    /// <summary>
    /// A call for a purchase also increments the "&lt;name&gt;Buys" pref and plays the granted
    /// feedback. The key uses the object name, so objects with the same name share a counter.
    /// </summary>
    void CheckAvailability(bool sold, bool bought = true)
    {
        if (bought)
        {
            PlayerPrefs.SetInt(name + "Buys", PlayerPrefs.GetInt(name + "Buys") + 1);
            thisAnim.Play("granted");
            if (succesfulBuySound != null)
            {
                succesfulBuySound.Play();
            }
        }
        payButton.SetActive(!sold && pmnt == Payment.InGameCurrncy);
        watchAddButon.SetActive(!sold && pmnt == Payment.WatchAdd);
        soldOutPanel.SetActive(sold);
    }
    public void AdWatched()
    {
        CountReward();
        Debug.Log("ad watched");
    }
    void CountReward()
    {
        if (rwrd == Reward.InGameCurrncy)
        {
            if (prefSet.Set())
            {
                buy.Play();
                if(maxBuys == 0)
                {
                    if (maxAmountOfthisProduct != 0)
                    {
                        // With no buy cap, only the product cap decides. When both caps are 0,
                        // CheckAvailability is not called, so the buy counter is not incremented
                        // and the granted animation does not play.
                        CheckAvailability(PlayerPrefs.GetInt(RewardPrefName) >= maxAmountOfthisProduct);
                    }

                }
                else
                {
                    if (maxAmountOfthisProduct == 0)
                    {
                        // The counter is read before CheckAvailability increments it, hence
                        // maxBuys - 1. With maxBuys 3 and 2 earlier buys, 2 >= 2 marks the item
                        // sold out, and the counter becomes 3.
                        CheckAvailability(PlayerPrefs.GetInt(name + "Buys") >= maxBuys - 1);
                    }
                    else
                    {
                        // With both caps set, the item sells out only once the buy limit is
                        // reached and the reward pref is at or above the product cap.
                        CheckAvailability(PlayerPrefs.GetInt(name + "Buys") >= maxBuys - 1 && !(PlayerPrefs.GetInt(RewardPrefName) < maxAmountOfthisProduct));
                    }
                }
                
            }
            else
            {
                Deny();
            }
        }
        else if (rwrd == Reward.LootPack)
        {
            Debug.Log(-1);
            if (prefSet.Set())
            {
                // Only after the price has been taken does the loot box menu switch to the pack
                // for packId.
                lootBoxMenu.GoToPackScene(packId);
            }
            else
            {
                Deny();
            }

        }
    }
    void Deny()
    {
        Debug.Log("Purchase error");
        thisAnim.Play("denied");
        if (errorBuySound != null)
        {
            errorBuySound.Play();
        }
    }
}
