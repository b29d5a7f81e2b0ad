/*
 * Opens a card pack. Awake keeps only the cards that can still drop and pairs each with its amount
 * range. Drop starts the opening: Update plays the pack animation, waits timeBeforeDrop, then
 * fills every spawnpoint with a random card and adds the drawn amount to that card's saved count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using System.Linq;

public class Lootbox : MonoBehaviour
{
    
    [Header("Cards")]
    public PickaxeCard[] Cards;
    /// <summary>
    /// Amount range per card, matched to Cards by index, with x as the low end and y as the high
    /// end of the draw.
    /// </summary>
    public Vector2[] amount;

    [Header("Possible Cards")]
    [SerializeField]
    private List<Vector2> possibleAmount;
    [SerializeField]
    private List<PickaxeCard> possibleCards;

    [Header("Names")]
    public string[] CardPreffsNames;

    [Header("Frames")]
    public Transform[] spawnpoints;
    public TMP_Text[] amounts;
    private TMP_Text[] amountsOld;
    public Animator[] anim;
    private Animator[] animOld;

    [Header("Settings")]
    public LootBoxMenu lootboxmenu;
    public Animator packAnim;
    /// <summary>
    /// Ensures the pack's Open animation starts only on the first frame of opening.
    /// </summary>
    [SerializeField]
    private bool b = true;
    public GameObject openButton;
    public float timeBeforeDrop;

    [Header("Events")]
    public UnityEvent animationDrawCards;
    

    [Header("Debug")]
    [SerializeField]
    private float t;
    [SerializeField]
    private bool open;

    /// <summary>
    /// Runs when the editor draws gizmos and resizes amounts and anim to the length of spawnpoints.
    /// Each slot keeps its old reference unless its spawnpoint exists, in which case the
    /// spawnpoint's child TMP_Text and its own Animator replace it.
    /// </summary>
    void OnDrawGizmos()
    {
        amountsOld = amounts;
        amounts = new TMP_Text[spawnpoints.Length];

        animOld = anim;
        anim = new Animator[spawnpoints.Length];

        for (int i = 0; i < amounts.Length; i++)
        {
            if(i < amountsOld.Length)
            {
                amounts[i] = amountsOld[i];
            }
            if(spawnpoints[i] != null)
            {
                amounts[i] = spawnpoints[i].GetComponentInChildren<TMP_Text>();
            }
            
            if (i < animOld.Length)
            {
                anim[i] = animOld[i];
            }
            if (spawnpoints[i] != null)
            {
                anim[i] = spawnpoints[i].GetComponent<Animator>();
            }
        }
    }

    void Awake()
    {
        Debug.Log("//Awake//");

        for (int i = 0; i < Cards.Length; i++)
        {
            // A card stays droppable while its saved count is below BpNeeded; a card with BpNeeded
            // 0 is always droppable.
            if (PlayerPrefs.GetInt(Cards[i].preffName) < Cards[i].BpNeeded


                || Cards[i].BpNeeded == 0)
            {
                Debug.Log("Setting "+ Cards[i] + " " + i + " to " + amount[i] + " " + i);
                possibleAmount.Add(amount[i]);
                possibleCards.Add(Cards[i]);
            }
        }
        // Names are built from the filtered list so CalculeDrop can index them with the same card
        // id.
        CardPreffsNames = new string[possibleCards.Count];
        
        for(int i = 0; i < possibleCards.Count; i++)
        {
            CardPreffsNames[i] = possibleCards[i].preffName;
        }
        
        Debug.Log("//End awake//");
    }

    public void Drop()
    {
        Debug.Log("Drop");
        open = true;
    }

    private void Update()
    {
        if (open == true)
        {
            if(b == true)
            {
                packAnim.Play("Open");
                b = false;

            }
            if (t > timeBeforeDrop)
            {
                // Clearing open makes the drop happen once. Each spawnpoint draws on its own, so
                // the same card can appear more than once.
                open = false;

                for (int i = 0; i < spawnpoints.Length; i++)
                {
                    openButton.SetActive(false);
                    CalculeDrop(i);
                    anim[i].Play("popUp");
                }
            }
            else
            {
                t += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Draws a card and an amount for spawnpoint i, shows the card there with its button disabled,
    /// and adds the amount to that card's saved count.
    /// </summary>
    private void CalculeDrop(int i)
    {
        int cardId;
        int amount;

        if(possibleCards.Count > 1)
        {
            cardId = Random.Range(0, possibleCards.Count);
            Debug.Log(cardId + " Is drop ID");
            // Uses the float overload and then truncates: a range of (2, 5) gives 2, 3 or 4, and 5
            // only if the draw lands exactly on the top.
            amount = (int)Random.Range(possibleAmount[cardId].x, possibleAmount[cardId].y);
        }
        else
        {
            cardId = 0;
            Debug.Log(cardId + " Is drop ID");
            amount = (int)Random.Range(possibleAmount[cardId].x, possibleAmount[cardId].y);
        }
        PickaxeCard card = Instantiate(possibleCards[cardId], spawnpoints[i]);
        // A zero anchored position puts the card at its anchor inside the spawnpoint.
        card.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        if(card.GetComponentInChildren<Button>() != null)
        {
            card.GetComponentInChildren<Button>().enabled = false;
        }

        // The reward is written to PlayerPrefs at once, so it counts even if Collect is never
        // pressed.
        PlayerPrefs.SetInt(CardPreffsNames[cardId], PlayerPrefs.GetInt(CardPreffsNames[cardId]) + amount);
        amounts[i].text = "+" + amount.ToString();


    }
    public void DoOnDrawCards()
    {
        animationDrawCards.Invoke();
    }
    public void Collect()
    {
        // Returns through the menu that set lootboxmenu when it created this pack.
        lootboxmenu.GoToCommonScene();
    }
}
